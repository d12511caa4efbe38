namespace VelleLio.Common
{
    using System;

    /// <summary>
    /// Represents one TERMINO.RSEARCHACCESS row combination
    /// </summary>
    [Serializable]
    public class TerminologyRepositorySharingEntry
    {
        /// <summary>
        /// Gets // sets the TMSID
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// Gets // sets the GRANTOR
        /// </summary>
        public long GrantorId { get; set; }
        /// <summary>
        /// Gets // sets the GRANTOR's full name
        /// </summary>
        public string GrantorName { get; set; }
        /// <summary>
        /// Gets // sets the CLID
        /// </summary>
        public long FirmId { get; set; }
        /// <summary>
        /// Gets // sets the CLID's name
        /// </summary>
        public string FirmName { get; set; }
        /// <summary>
        /// Gets // sets the sharing right
        /// </summary>
        public bool ReadOnly { get; set; }
        /// <summary>
        /// Gets // sets the DATEFROM in UTC time
        /// </summary>
        public DateTime? FromUtc { get; set; }
        /// <summary>
        /// Gets // sets the DATEFROM in Local time
        /// </summary>
        public DateTime? From { get { return FromUtc.HasValue ? FromUtc.Value.ToLocalTime() : default(DateTime?); } set { FromUtc = value.HasValue ? value.Value.ToUniversalTime() : default(DateTime?); } }
        /// <summary>
        /// Gets // sets the DATETO in UTC time
        /// </summary>
        public DateTime? ToUtc { get; set; }
        /// <summary>
        /// Gets // sets the DATETO in LOCAL time
        /// </summary>
        public DateTime? To { get { return ToUtc.HasValue ? ToUtc.Value.ToLocalTime() : default(DateTime?); } set { ToUtc = value.HasValue ? value.Value.ToUniversalTime() : default(DateTime?); } }

        /// <summary>
        /// Initialize a default / empty instance
        /// </summary>
        public TerminologyRepositorySharingEntry()
        {

        }
        /// <summary>
        /// Initialize a new instance based on a DataRow
        /// </summary>
        /// <param name="drEntry">The DataRow in question</param>
        public TerminologyRepositorySharingEntry(System.Data.DataRow drEntry)
        {
            LoadDataRow(drEntry);
        }
        /// <summary>
        /// Load a DataRow into the current instance
        /// </summary>
        /// <param name="drEntry">The data row to load out of</param>
        public void LoadDataRow(System.Data.DataRow drEntry)
        {
            // Each cast unboxes, so TMSID, CLID and GRANTOR must arrive as Int64. An Int32 column
            // or a DBNull value throws InvalidCastException.
            Id = (long)drEntry["TMSID"];
            FirmId = (long)drEntry["CLID"];
            FirmName = drEntry["CLNAME"].ToString();
            GrantorId = (long)drEntry["GRANTOR"];
            // Last name comes first, so LNAME "A" and FNAME "B" give "A B". A DBNull part joins as
            // empty text and leaves a stray space.
            GrantorName = drEntry["GRANTORLNAME"] + " " + drEntry["GRANTORFNAME"];
            // RDONLY must be a boxed Int32, and any nonzero value marks the share read-only.
            ReadOnly = (int)(drEntry["RDONLY"]) != 0;
            // Assigning through From runs ToUniversalTime, so a row value of Kind Unspecified is
            // read as local time: at UTC+2, 10:00 is stored in FromUtc as 08:00. DBNull leaves it
            // null, and DTO below follows the same rule.
            From = (System.DBNull.Value.Equals(drEntry["DFROM"])) ? default(DateTime?) : (DateTime)drEntry["DFROM"];
            To = (System.DBNull.Value.Equals(drEntry["DTO"])) ? default(DateTime?) : (DateTime)drEntry["DTO"];
        }
    }
}
