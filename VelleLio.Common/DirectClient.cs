/*
 * Holds one client record: address, tax data, a contact person, lead, status and manager fields,
 * an optional link to a system client with its master translation memory and terminology
 * repository, and collections of notes, tasks and history. An instance starts empty, with note and
 * task collections created, or is filled from a DataRow through LoadDataRow, which maps the row's
 * columns onto the properties. Address, Contact and ToString build display text from the stored
 * fields, and IsLinkedToSystemClient depends on whether the system client id is null.
 */
using System.Data;

namespace VelleLio.Common
{
    [System.Serializable]
    public class DirectClient
    {
        private long _id;
        private string _name;
        private string _city;
        private string _street;
        private string _country;
        private string _zipCode;
        private string _state;
        private string _taxNumber;
        private string _contactName;
        private string _contactTitle;
        private string _contactPhone1;
        private string _contactPhone2;
        private string _contactEmail;
        private string _contactFax;
        /// <summary>
        /// Null means the client is not linked to a system client; IsLinkedToSystemClient and
        /// ToString branch on this.
        /// </summary>
        private long? _systemClientId;
        private string _systemClientName;
        private string _systemClientSuperuserEmail;
        /// <summary>
        /// Null when the TMID column (or TID for the next field) holds DBNull in the loaded row.
        /// </summary>
        private long? _masterTMId;
        private long? _masterTerminologyId;
        /// <summary>
        /// LoadDataRow does not fill these names, so they are set only through their properties.
        /// </summary>
        private string _tmName;
        private string _tName;
        private bool _lead;
        private long _statusId;
        private long _managerId;
        private string _managerName;
        private bool _taxReverseCharge;

        private DirectClientNoteCollection _notes;
        private DirectClientTaskCollection _tasks;
        /// <summary>
        /// The constructor does not create this collection, so History stays null until it is
        /// assigned.
        /// </summary>
        private DirectClientEventCollection _history;

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        public string Street
        {
            get { return _street; }
            set { _street = value; }
        }

        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        public string ZipCode
        {
            get { return _zipCode; }
            set { _zipCode = value; }
        }

        public string State
        {
            get { return _state; }
            set { _state = value; }
        }
        
        public string TaxNumber
        {
            get { return _taxNumber; }
            set { _taxNumber = value; }
        }

        public string ContactName
        {
            get { return _contactName; }
            set { _contactName = value; }
        }

        public string ContactTitle
        {
            get { return _contactTitle; }
            set { _contactTitle = value; }
        }

        public string ContactPhone1
        {
            get { return _contactPhone1; }
            set { _contactPhone1 = value; }
        }
        
        public string ContactPhone2
        {
            get { return _contactPhone2; }
            set { _contactPhone2 = value; }
        }

        public string ContactEmail
        {
            get { return _contactEmail; }
            set { _contactEmail = value; }
        }

        public string ContactFax
        {
            get { return _contactFax; }
            set { _contactFax = value; }
        }

        public long? SystemClientId
        {
            get { return _systemClientId; }
            set { _systemClientId = value; }
        }

        public string SystemClientName
        {
            get { return _systemClientName; }
            set { _systemClientName = value; }
        }

        public string SystemClientSuperuserEmail
        {
            get { return _systemClientSuperuserEmail; }
            set { _systemClientSuperuserEmail = value; }
        }

        public long? MasterTranslationMemory
        {
            get { return _masterTMId; }
            set { _masterTMId = value; }
        }

        public long? MasterTerminologyRepository
        {
            get { return _masterTerminologyId; }
            set { _masterTerminologyId = value; }
        }

        public string MasterTranslationMemoryName
        {
            get { return _tmName; }
            set { _tmName = value; }
        }

        public string MasterTerminologyRepositoryName
        {
            get { return _tName; }
            set { _tName = value; }
        }

        public string Address
        {
            get
            {
                // Builds three CRLF-separated lines. For example, street "Main 1", zip "1000",
                // city "Town", state "" and country "NL" give "Main 1\r\n1000 Town \r\nNL", with a
                // trailing space when State is empty.
                return $"{Street}\r\n{ZipCode} {City} {State}\r\n{Country}";
            }
        }

        public string Contact
        {
            get
            {
                // A separator goes before the second part only when the first part differs from
                // "". For example, title "Dr" and name "Lee" give "Dr Lee", while an empty Phone1
                // with Phone2 "555" gives just "555". Values loaded from a row are never null,
                // because DBNull.ToString() returns "".
                return $"{ContactTitle}{(ContactTitle != "" ? " " + ContactName : ContactName)}\r\n{ContactPhone1}{(ContactPhone1 != "" ? ", " + ContactPhone2 : ContactPhone2)}\r\n{ContactEmail}";
            }
        }

        public bool Lead
        {
            get { return _lead; }
            set { _lead = value; }
        }

        public long StatusId
        {
            get { return _statusId; }
            set { _statusId = value; }
        }

        public long ManagerId
        {
            get { return _managerId; }
            set { _managerId = value; }
        }

        public string ManagerName
        {
            get { return _managerName; }
            set { _managerName = value; }
        }

        public bool IsLinkedToSystemClient
        {
            get
            {
                return SystemClientId != null;
            }
        }

        public bool TaxReverseCharge
        {
            get { return _taxReverseCharge; }
            set { _taxReverseCharge = value; }
        }

        public DirectClientNoteCollection Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        public DirectClientTaskCollection Tasks
        {
            get { return _tasks; }
            set { _tasks = value; }
        }

        public DirectClientEventCollection History
        {
            get { return _history; }
            set { _history = value; }
        }

        /// <summary>
        /// Creates empty note and task collections so callers can add to them without a null check.
        /// </summary>
        public DirectClient() {
            this.Notes = new DirectClientNoteCollection();
            this.Tasks = new DirectClientTaskCollection();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the collections exist before the row
        /// is mapped.
        /// </summary>
        public DirectClient(DataRow drClient) : this() {
            this.LoadDataRow(drClient);
        }

        /// <summary>
        /// Every column named here, except MCREVERSEVAT, must exist in the row's table or the
        /// indexer throws. The direct (long) casts on MCID, MCCOS and MCMANAGER throw if the value
        /// is DBNull or not boxed as a long. String columns go through ToString, so DBNull becomes
        /// "". Notes, tasks and history are left untouched, so this can refresh an existing
        /// instance.
        /// </summary>
        public void LoadDataRow(DataRow drClient){
            this.Id = (long)drClient["MCID"];
            this.Name = drClient["MCNAME"].ToString();
            this.City = drClient["MCCITY"].ToString();
            this.Street = drClient["MCSTREET"].ToString();
            this.Country = drClient["MCCOUNTRY"].ToString();
            this.ZipCode = drClient["MCPOSTAL"].ToString();
            this.State = drClient["MCSTATE"].ToString();
            this.TaxNumber = drClient["MCTAXNUMBER"].ToString();
            
            // The reverse-charge column is optional. It is read only when present and non-null,
            // and is unboxed as int with any nonzero value meaning true. Otherwise
            // TaxReverseCharge keeps its previous value, which is false on a new instance.
            if(drClient.Table.Columns.Contains("MCREVERSEVAT"))
            if (drClient["MCREVERSEVAT"] != System.DBNull.Value)
                this.TaxReverseCharge = ((int)drClient["MCREVERSEVAT"] != 0);
            
            this.ContactName = drClient["MCCONTACT"].ToString();
            this.ContactTitle = drClient["MCTITLE"].ToString();
            this.ContactPhone1 = drClient["MCPHONE1"].ToString();
            this.ContactPhone2 = drClient["MCPHONE2"].ToString();
            this.ContactEmail = drClient["MCEMAIL"].ToString();
            this.ContactFax = drClient["MCFAX"].ToString();
            // DBNull maps to null; any other value must be a boxed long.
            this.SystemClientId = (System.DBNull.Value.Equals(drClient["MAPCLID"])) ? (long?)null : (long)drClient["MAPCLID"];
            this.SystemClientName = drClient["MAPCLNAME"].ToString();
            this.SystemClientSuperuserEmail = drClient["SUEMAIL"].ToString();
            this.StatusId = (long)drClient["MCCOS"];
            this.ManagerId = (long)drClient["MCMANAGER"];
            // Gives the last name, a space, then the first name. DBNull parts concatenate as "",
            // so a manager with both names null yields " ".
            this.ManagerName = drClient["MANAGERLNAME"] + " " + drClient["MANAGERFNAME"];
            // TMID and TID follow the same DBNull-to-null rule as MAPCLID.
            this.MasterTranslationMemory = (System.DBNull.Value.Equals(drClient["TMID"])) ? (long?)null : (long)drClient["TMID"];
            this.MasterTerminologyRepository = (System.DBNull.Value.Equals(drClient["TID"])) ? (long?)null : (long)drClient["TID"]; 
        }

        public override string ToString()
        {
            // For example, this yields "Acme (12)" for an unlinked client, or "Acme (12->7)" when
            // linked to system client 7.
            if (this.SystemClientId == null)
                return $"{this.Name} ({this.Id})";
            return $"{this.Name} ({this.Id}->{this.SystemClientId})";
        }

    }
}
