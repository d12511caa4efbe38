/*
 * Holds one project's settings, read from a database row, and works out display and status values
 * from them. The DataRow constructor first runs the parameterless one so the related collections
 * exist, then LoadDataRow copies columns into properties, maps the numeric type and state codes to
 * enums and decides whether the project is in-house or external and who the client is. Each date
 * is stored in a UTC property, and a matching local-time property converts on every get and set,
 * so loading through the local setters turns database local time into UTC. Settings bits sit in a
 * protected field that IsSettingsFlagSet tests. The static StateIdToState mapping is also used by
 * ProjectReportItem.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// Project
    /// </summary>
    [Serializable]
    public class Project
    {
        #region Standard project settings

        /// <summary>
        /// Backing field for Modified; the loading code never sets it, so it stays false until a
        /// caller or derived class sets it.
        /// </summary>
        protected bool _modified;

        // project setup
        public long Id { get; set; } // PRID
        public string Name { get; set; } // PNAME
        /// <summary>
        /// Builds the name from the name, the id and the local creation date. For example, Name
        /// "Alpha" and Id 42 give "Alpha [42, " followed by the short date in the current culture
        /// and "]". Because it reads CreationDate, the date shown depends on the machine's time
        /// zone.
        /// </summary>
        public string UniqueName => $"{Name} [{Id}, {CreationDate.ToShortDateString()}]";
        // domain
        public long Domain { get; set; } // PDOMAIN
        public string DomainName { get; set; }
        // state of project modification
        public bool Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }

        // source - external project belongs to another firm, while in-house project belongs to the firm it is displayed
        public ProjectSources Source { get; set; }

        // state
        public long StateId { get; set; } // PSTATE
        public ProjectStates State { get; set; }

        // type - PTYPE where values: 2 - IN-COUNTRY FASTPROJECT, 4 - Private Team Project, 14 - GitHub Project, others - Standard Project
        public ProjectTypes Type { get; set; }

        // flag
        public long Flag { get; set; }

        // in-country review
        public bool HasInCountryReview { get; set; }
        /// <summary>
        /// LoadDataRow sets only the translation and proofreading roles; UserRoleInCountryReview is
        /// never assigned in this class.
        /// </summary>
        public bool UserRoleInCountryReview { get; set; }
        public bool UserRoleTranslation { get; set; }
        public bool UserRoleProofreading { get; set; }
        /// <summary>
        /// True only for the five listed states; any other state, such as Completed, Archiving,
        /// InArchive or Undefined, counts as inactive.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return (State == ProjectStates.Enquiry || State == ProjectStates.Holding ||
                        State == ProjectStates.InPreparation || State == ProjectStates.InProgress ||
                        State == ProjectStates.OnHold);
            }
        }
        public bool IsNativeCheck
        {
            // The mask tests only the lowest bit of the PSETTINGS value.
            get { return IsSettingsFlagSet(Constants.ProjectSettingsMask_NativeCheck); }
        }

        // PMANAGER - manager firm user
        public long Manager { get; set; }
        public string ManagerName { get; set; }
        public long ManagerFirm { get; set; }
        public string ManagerFirmName { get; set; }

        // POWNER - owner firm user
        public long Owner { get; set; }
        public string OwnerName { get; set; }
        public long OwnerFirm { get; set; }

        // PTERMBASE - id of glossary
        public long GlossaryId { get; set; }

        // PTMEMORY - id of translation memory
        public long TranslationMemory { get; set; }

        // project languages
        // source lang id
        public long SourceLanguage { get; set; }
        // target lang ids
        public long TargetLanguage { get; set; }
        public string SourceLanguageCode { get; set; }
        public string TargetLanguageCode { get; set; }
        /// <summary>
        /// A null code is treated as empty by string concatenation, so the result always contains "
        /// - ", for example "en - " when the target code is missing.
        /// </summary>
        public string Languages => SourceLanguageCode + " - " + TargetLanguageCode;

        // PUSERS - project team summary string
        public string TeamSummary { get; set; }

        // creation date
        public DateTime CreationDateUtc { get; set; }
        // start date
        public DateTime StartDateUtc { get; set; }
        // end date
        public DateTime EndDateUtc { get; set; }

        /// <summary>
        /// The Utc property holds the value; this view converts with the process's current time
        /// zone on each access, so the same stored value can read differently on machines in
        /// different zones.
        /// </summary>
        public DateTime CreationDate
        {
            get { return TimeZone.CurrentTimeZone.ToLocalTime(CreationDateUtc); }
            set { CreationDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        }
        public DateTime StartDate
        {
            get { return TimeZone.CurrentTimeZone.ToLocalTime(StartDateUtc); }
            set { StartDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        }
        public DateTime EndDate
        {
            get { return TimeZone.CurrentTimeZone.ToLocalTime(EndDateUtc); }
            set { EndDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        }

        // complete progress and its sub-parts
        public int Progress { get; set; }
        /// <summary>
        /// These are plain ints with no range checks here, and nothing in this class computes
        /// Progress from the two parts.
        /// </summary>
        public int TranslationProgress { get; set; }
        public int ProofreadingProgress { get; set; }

        // client firm details
        public long? ClientFirmId { get; set; }
        public string ClientFirmName { get; set; }
        public ProjectClientTypes ClientType { get; set; }
        public string ReferenceNumber { get; set; }
        public string AdditionalInfo { get; set; }

        public Offer Offer { get; set; }
        /// <summary>
        /// The parameterless constructor makes these five collections empty but non-null; Offer is
        /// not created and stays null unless assigned.
        /// </summary>
        public ProjectPackageCollection AllocatedPackages { get; set; }
        public PurchaseOrderCollection PurchaseOrders { get; set; }
        public InvoiceCollection Invoices { get; set; }
        public ProjectInstructionCollection Instructions { get; set; }
        public ProjectFolderCollection SharedFolders { get; set; }

        #endregion

        #region GitHub-related project settings

        /// <summary>
        /// LoadDataRow never sets ProjectNodeLegacy, and WebEditable stays null unless the row has
        /// a WEBAVAIL column.
        /// </summary>
        public long? ProjectNodeLegacy { get; set; }
        public bool? WebEditable { get; set; }

        #endregion

        #region Private/Protected fields

        /// <summary>
        /// Filled from PSETTINGS by casting the long to ulong, which in the default unchecked
        /// context keeps the bit pattern, so -1 would set all 64 bits.
        /// </summary>
        protected ulong _settingsFlags;

        #endregion

        #region Constructors

        /// <summary>
        /// LoadDataRow does not fill these collections, so a project built from a row starts with
        /// them empty.
        /// </summary>
        public Project()
        {
            AllocatedPackages = new ProjectPackageCollection();
            PurchaseOrders = new PurchaseOrderCollection();
            Invoices = new InvoiceCollection();
            Instructions = new ProjectInstructionCollection();
            SharedFolders = new ProjectFolderCollection();
        }

        /// <summary>
        /// Chaining to this() creates the collections before LoadDataRow runs, which matters
        /// because LoadDataRow is virtual and an override may use them.
        /// </summary>
        public Project(DataRow drProject)
            : this()
        {
            LoadDataRow(drProject);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Just a string representation of the project name + id
        /// </summary>
        public override string ToString()
        {
            // For example "Alpha(42)", with no space and no date, unlike UniqueName.
            return Name + "(" + Id + ")";
        }

        /// <summary>
        /// Required columns are read with direct unboxing casts. PRID, PMANAGER, PMANAGER_CLI,
        /// POWNER, POWNER_CLI, PDOMAIN, LANGSRC, LANGTRG, PSTATE, PSETTINGS and PTYPE must hold
        /// non-null 64-bit integers, and PCREATED, PSTARTED and PDEADLINE must hold non-null
        /// DateTime values. Optional columns are checked with Columns.Contains first.
        /// </summary>
        public virtual void LoadDataRow(DataRow drProject)
        {
            // project setup
            Id = (long)drProject["PRID"];
            Name = drProject["PNAME"].ToString();

            // manager and owner
            Manager = (long)drProject["PMANAGER"]; // PMANAGER - manager firm user
            // Last name comes first; a DBNull part becomes an empty string, which leaves a leading
            // or trailing space.
            ManagerName = drProject["MANAGERLNAME"] + " " + drProject["MANAGERFNAME"];
            ManagerFirm = (long)drProject["PMANAGER_CLI"]; // PMANAGER_CLI - manager firm
            // MANAGERCNAME is optional; when it is missing, the firm name is the empty string, not
            // null.
            ManagerFirmName = drProject.Table.Columns.Contains("MANAGERCNAME")?drProject["MANAGERCNAME"].ToString():"";
            Owner = (long)drProject["POWNER"]; // POWNER - owner firm user
            OwnerName = drProject["OWNERLNAME"] + " " + drProject["OWNERFNAME"];
            OwnerFirm = (long)drProject["POWNER_CLI"]; // POWNER_CLI - owner firm

            // domain
            Domain = (long)drProject["PDOMAIN"]; // PDOMAIN
            DomainName = drProject["DOMAINNAME"].ToString();

            // glossary
            GlossaryId = ((DBNull.Value).Equals(drProject["PTERMBASE"])) ? -1 : (long)drProject["PTERMBASE"];

            // translation memory
            TranslationMemory = (DBNull.Value.Equals(drProject["PTMEMORY"])) ? -1 : (long)drProject["PTMEMORY"];

            // project languages
            SourceLanguage = (long)drProject["LANGSRC"]; // LANGSRC - source lang
            TargetLanguage = (long)drProject["LANGTRG"]; // LANGTRG - target lang
            SourceLanguageCode = drProject["LANGSRCCODE"].ToString();
            TargetLanguageCode = drProject["LANGTRGCODE"].ToString();

            // dates - stored in database in local timezone
            CreationDate = (DateTime)drProject["PCREATED"]; // PCREATED
            // Like CreationDate, this goes through the local-time setter, so the stored
            // StartDateUtc and EndDateUtc are the converted UTC values.
            StartDate = (DateTime)drProject["PSTARTED"]; // PSTARTED
            EndDate = (DateTime)drProject["PDEADLINE"]; // PDEADLINE

            // These columns must exist, but a DBNull value becomes an empty string through
            // ToString.
            ReferenceNumber = drProject["PREFNO"].ToString();
            AdditionalInfo = drProject["PINFO"].ToString();

            // project flags
            if (drProject.Table.Columns.Contains("FLAG"))
                Flag = ((DBNull.Value).Equals(drProject["FLAG"])) ? -1 : (long)drProject["FLAG"]; // FLAG
            else
                Flag = -1;

            // in-country review
            if (drProject.Table.Columns.Contains("HASICR"))
                HasInCountryReview = ((int)drProject["HASICR"] != 0);
            else
                HasInCountryReview = false;

            // TRANSLATOR and REVIEWER are unboxed as long while HASICR is unboxed as int, so the
            // columns must have those exact types. When a column is absent, the role property
            // keeps its current value, which is false for a new project.
            if (drProject.Table.Columns.Contains("TRANSLATOR"))
            {
                UserRoleTranslation = ((long) drProject["TRANSLATOR"] != 0);
            }

            if (drProject.Table.Columns.Contains("REVIEWER"))
            {
                UserRoleProofreading = ((long) drProject["REVIEWER"] != 0);
            }

            // project state
            StateId = (long)drProject["PSTATE"];
            // An id not matching any known constant maps to Undefined, while StateId keeps the raw
            // number.
            State = StateIdToState(StateId);

            // project settings flags
            _settingsFlags = (ulong)(long)drProject["PSETTINGS"];

            // project type
            switch ((long)drProject["PTYPE"])
            {
                case 2:
                    {
                        Type = ProjectTypes.FastProject;
                        break;
                    }
                case 4:
                    {
                        Type = ProjectTypes.PrivateTeam;
                        break;
                    }
                case 14:
                    {
                        Type = ProjectTypes.GitHub;
                        break;
                    }
                default:
                    {
                        // default is a standard (public) team project
                        Type = ProjectTypes.Standard;
                        break;
                    }
            }

            // project source and client
            if(drProject.Table.Columns.Contains("POUTSOURCE"))
                if ((int)drProject["POUTSOURCE"] == 0 || ((int)drProject["POUTSOURCE"] > 0 && OwnerFirm == ManagerFirm))
                {
                    // in-house project
                    Source = ProjectSources.InHouse;

                    // direct client details
                    if (!(DBNull.Value).Equals(drProject["PMYCLIENT"]))
                    {
                        // Reached for an in-house project, meaning POUTSOURCE is 0, or positive
                        // with the owner firm equal to the manager firm, that has a PMYCLIENT
                        // value; MYCLIENTNAME must then be present. Without a direct client,
                        // ClientFirmId stays null.
                        ClientType = ProjectClientTypes.UserDefinedClient;
                        ClientFirmId = (long) drProject["PMYCLIENT"];
                        ClientFirmName = drProject["MYCLIENTNAME"].ToString();
                    }
                    else
                        ClientType = ProjectClientTypes.None;
                }
                else
                {
                    // external project
                    Source = ProjectSources.External;
                    // Reached when POUTSOURCE is negative, or positive with different owner and
                    // manager firms; the owner firm becomes the client, so OWNERCNAME must be
                    // present.
                    ClientType = ProjectClientTypes.SystemClient;
                    ClientFirmId = OwnerFirm;
                    ClientFirmName = drProject["OWNERCNAME"].ToString();
                }

            // WEBAVAIL is optional and unboxed as int. Likewise, when POUTSOURCE is missing the
            // block above is skipped, so Source, ClientType and the client fields keep their
            // defaults.
            if (drProject.Table.Columns.Contains("WEBAVAIL"))
                WebEditable = (int)drProject["WEBAVAIL"] != 0;
        }

        #endregion

        #region Public static methods

        /// <summary>
        /// Returns a ProjectStates value based on numeric project state id
        /// </summary>
        public static ProjectStates StateIdToState(long stateId)
        {
            ProjectStates state;

            // Case labels must be distinct compile-time constants from Constants; any other id,
            // including 0 or a negative one, yields Undefined.
            switch (stateId)
            {
                case Constants.ProjectStatus_InPreparation:
                    {
                        state = ProjectStates.InPreparation;
                        break;
                    }
                case Constants.ProjectStatus_InProgress:
                    {
                        state = ProjectStates.InProgress;
                        break;
                    }
                case Constants.ProjectStatus_Completed:
                    {
                        state = ProjectStates.Completed;
                        break;
                    }
                case Constants.ProjectStatus_Query:
                    {
                        state = ProjectStates.Enquiry;
                        break;
                    }
                case Constants.ProjectStatus_Archiving:
                    {
                        state = ProjectStates.Archiving;
                        break;
                    }
                case Constants.ProjectStatus_InArchive:
                    {
                        state = ProjectStates.InArchive;
                        break;
                    }
                case Constants.ProjectStatus_OnHold:
                    {
                        state = ProjectStates.OnHold;
                        break;
                    }
                case Constants.ProjectStatus_Holding:
                    {
                        state = ProjectStates.Holding;
                        break;
                    }
                default:
                    {
                        state = ProjectStates.Undefined;
                        break;
                    }
            }

            return state;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// True if any bit of the mask is also set in the flags. For example, mask 0b0110 against
        /// flags 0b0100 gives true; a zero mask always gives false.
        /// </summary>
        protected bool IsSettingsFlagSet(ulong flagMask)
        {
            return ((_settingsFlags & flagMask) != 0);
        }

        #endregion
    }
}
