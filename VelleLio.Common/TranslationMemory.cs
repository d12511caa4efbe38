/*
 * Models a translation memory record and a variant bound to a project. TranslationMemory is filled
 * either from a database row through LoadDataRow, which maps column values and code constants onto
 * the Type, Source and Role enums, or by copying another instance. Source languages, target
 * languages, firms with access and clients that use the memory as master are then added one at a
 * time. ProjectLinked starts from such a copy and puts project fields (name, manager, language
 * codes, dates, progress, owner and client) on top. Dates are stored in UTC, and the local-time
 * properties convert through the machine's current time zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class TranslationMemory
    {
        #region Variables



        /// <summary>
        /// Starts as an empty collection, so Languages has a collection to return on a newly built
        /// instance.
        /// </summary>
        private SystemLanguageCollection _languages = new SystemLanguageCollection();
        /// <summary>
        /// Stays null until AddTargetLanguage first runs; TranslationLanguages uses the null to
        /// tell a one-sided memory from a language pair.
        /// </summary>
        private SystemLanguageCollection _targetLanguages = null;



        /// <summary>
        /// Maps client id to client name for clients whose master memory is this one;
        /// AddMasterForClient fills it and skips ids already present.
        /// </summary>
        public Dictionary<long, string> MasterForClients;

        #endregion

        #region Properties

        public long Id
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public long? ProjectId
        {
            get;
            set;
        }

        public TranslationMemoryRoles Role
        {
            get;
            set;
        }

        public TranslationMemoryTypes Type
        {
            get;
            set;
        }

        public TranslationMemorySources Source
        {
            get;
            set;
        }
        public long Creator
        {
            get;
            set;
        }

        public string CreatorName
        {
            get;
            set;
        }

        public long? ClientFirm
        {
            get;
            set;
        }

        public string ClientFirmName
        {
            get;
            set;
        }

        public long OwnerFirmId
        {
            get;
            set;
        }

        public string OwnerFirmName
        {
            get;
            set;
        }

        /// <summary>
        /// Stored form of the modification time; ModificationDate reads and writes it through
        /// local-time conversion.
        /// </summary>
        public DateTime ModificationDateUtc
        {
            get;
            set;
        }public DateTime ModificationDate
        {
            // Converts with the machine's current time zone on every access, so the same stored
            // UTC value can read differently on hosts set to different zones.
            get
            {
                return TimeZone.CurrentTimeZone.ToLocalTime(ModificationDateUtc);
            }
            set
            {
                ModificationDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value);
            }
        }
        public long Domain
        {
            get;
            set;
        }

        public string DomainName
        {
            get;
            set;
        }

        public SystemLanguageCollection Languages
        {
            get
            {
                return _languages;
            }
        }

        /// <summary>
        /// Returns null, not an empty collection, until a target language has been added.
        /// </summary>
        public SystemLanguageCollection TargetLanguages
        {
            get
            {
                return _targetLanguages;
            }
        }

        public string TranslationLanguages
        {
            get
            {
                // With no target languages the result is just the Languages text; after one
                // AddTargetLanguage call it becomes that text, then " ↔ ", then the target text.
                if (TargetLanguages == null)
                    return Languages.ToString();
                else
                    return Languages.ToString() + " ↔ " + TargetLanguages.ToString();
            }
        }

        public string FirmsWithAccess
        {
            get;
            set;
        }

        public int SegmentsCount
        {
            get;
            set;
        }

        public long? MasterTM
        {
            get;
            set;
        }

        public string MasterForClientsStr
        {
            get
            {
                // Sorts the names with the default string comparer and joins them with ", ". For
                // example {7: "Beta", 2: "Alpha"} gives "Alpha, Beta", and an empty dictionary
                // gives an empty string.
                string ret = "";
                foreach (string item in MasterForClients.Values.OrderBy(x => x))
                    if (ret == "") ret = item; else ret += ", " + item;
                return ret;            }
        }

        #endregion

        #region Constructors

        public TranslationMemory()
        {
            // Every constructor chains here, so MasterForClients is non-null once construction
            // finishes; CopyFrom and MasterForClientsStr use it without a null check.
            MasterForClients = new Dictionary<long, string>();
        }

        /// <summary>
        /// Vytvori novou polozku TranslationMemory na zaklade datoveho radku
        /// </summary>
        /// <param name="dr">radek</param>
        public TranslationMemory(DataRow dr)
            : this()
        {
            // A missing required column or a value of the wrong type makes LoadDataRow throw, so
            // construction fails.
            LoadDataRow(dr);
        }

        /// <summary>
        /// Kopie jine instance TranslationMemory
        /// </summary>
        /// <param name="sourceTM">Puvodni instance</param>
        public TranslationMemory(TranslationMemory sourceTM)
            : this()
        {
            CopyFrom(sourceTM);
        }

        /// <summary>
        /// Copies field by field. Both language fields are assigned by reference, so the two
        /// instances share those collections, and a later Add on a shared collection shows in both.
        /// MasterForClients is rebuilt entry by entry, so this instance keeps its own dictionary.
        /// </summary>
        public virtual void CopyFrom(TranslationMemory sourceTM)
        {
            _languages = sourceTM._languages;
            _targetLanguages = sourceTM._targetLanguages;
            Id = sourceTM.Id;
            Name = sourceTM.Name;
            ProjectId = sourceTM.ProjectId;
            Type = sourceTM.Type;
            Source = sourceTM.Source;
            Creator = sourceTM.Creator;
            CreatorName = sourceTM.CreatorName;
            ClientFirm = sourceTM.ClientFirm;
            ClientFirmName = sourceTM.ClientFirmName;
            OwnerFirmId = sourceTM.OwnerFirmId;
            OwnerFirmName = sourceTM.OwnerFirmName;
            ModificationDateUtc = sourceTM.ModificationDateUtc;
            Domain = sourceTM.Domain;
            DomainName = sourceTM.DomainName;
            FirmsWithAccess = sourceTM.FirmsWithAccess;
            SegmentsCount = sourceTM.SegmentsCount;
            MasterTM = sourceTM.MasterTM;
            Role = sourceTM.Role;
            // Cleared first so entries from an earlier load or copy don't remain; the source keys
            // are unique, so Add cannot meet a duplicate here.
            MasterForClients.Clear();
            foreach (KeyValuePair<long, string> item in sourceTM.MasterForClients)
                MasterForClients.Add(item.Key, item.Value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Donacita polozku podle dat v radku tabulky
        /// </summary>
        /// <param name="dr">radek</param>
        public virtual void LoadDataRow(DataRow dr)
        {
            // TMID, NAME, UID, USERLNAME, USERFNAME, MODIFIED, DOMAIN, DOMAINNAME, MERGEDTM,
            // MYCLIENT, MYCLIENTNAME, SRC and TMTYPE are read without a column check. A missing
            // column throws, and each direct cast throws if the value is DBNull or of another
            // type.
            Id = (long)dr["TMID"];



            Name = dr["NAME"].ToString();
            // PID is optional: when the column is absent ProjectId keeps its current value, and a
            // DBNull becomes null.
            if (dr.Table.Columns.Contains("PID"))
            {
                ProjectId = !DBNull.Value.Equals(dr["PID"]) ? (long?)dr["PID"] : null;
            }

            Creator = (long)dr["UID"];
            // Last name first, then first name, separated by one space; the concatenation turns a
            // DBNull part into empty text.
            CreatorName = dr["USERLNAME"] + " " + dr["USERFNAME"];
            // Assigned through the local-time setter, so MODIFIED is treated as local time and
            // converted to UTC for storage.
            ModificationDate = (DateTime)dr["MODIFIED"];
            Domain = (long)dr["DOMAIN"];
            DomainName = dr["DOMAINNAME"].ToString();            


            // DBNull in MERGEDTM leaves MasterTM null.
            MasterTM = !DBNull.Value.Equals(dr["MERGEDTM"]) ? (long?)dr["MERGEDTM"] : null;

            if (DBNull.Value.Equals(dr["MYCLIENT"]))
                ClientFirm = null;
            else
                ClientFirm = (long)dr["MYCLIENT"];
            // A DBNull name becomes an empty string, not null.
            ClientFirmName = dr["MYCLIENTNAME"].ToString();




            // SEGCNT is optional and nullable; when it is absent or DBNull, SegmentsCount keeps
            // its previous value (0 on a new instance).
            if (dr.Table.Columns.Contains("SEGCNT"))
                if (!DBNull.Value.Equals(dr["SEGCNT"]))
                    SegmentsCount = (int)dr["SEGCNT"];




            // Only TMOWNER's presence is checked, so OWNERNAME must come with it or the next line
            // throws.
            if (dr.Table.Columns.Contains("TMOWNER"))
            {
                OwnerFirmId = (long)dr["TMOWNER"];
                OwnerFirmName = dr["OWNERNAME"].ToString();
            }

            // Type must be settled here, before the SRC switch below, which reads it for own
            // memories and may override it.
            if (dr.Table.Columns.Contains("TECHSTATE"))
            {
                long tmstatus = (long)dr["TECHSTATE"];
                switch (tmstatus)
                {
                    case Constants.TMType_Standalone:
                        Type = TranslationMemoryTypes.Standalone;
                        break;
                    case Constants.TMType_Project:
                    // Held memories are reported as project memories.
                    case Constants.TMType_Held:
                        Type = TranslationMemoryTypes.Project;
                        break;
                    case Constants.TMType_Deleted:
                        Type = TranslationMemoryTypes.Deleted;
                        break;
                    case Constants.TMType_Hidden:
                        Type = TranslationMemoryTypes.Hidden;
                        break;
                    
                    // Unknown state codes map to Undefined instead of throwing.
                    default:
                        Type = TranslationMemoryTypes.Undefined;
                        break;
                }
            }
            else
                Type = TranslationMemoryTypes.Standalone;



            //zdroj
            switch ((string)dr["SRC"])
            {                
                // SRC is cast to string, so a DBNull there throws. Own memories are split by the
                // Type derived above; for any Type other than Project or Standalone, Source keeps
                // whatever value it already had.
                case "O":
                    switch (Type)
                    {
                        case TranslationMemoryTypes.Project:
                            Source = TranslationMemorySources.OwnProject;
                            break;
                        case TranslationMemoryTypes.Standalone:
                            Source = TranslationMemorySources.OwnStandalone;
                            break;
                        default:
                            break;
                    }
                    break;
                case "P":
                    Source = TranslationMemorySources.Public;
                    break;
                case "G":
                    Source = TranslationMemorySources.Shared;
                    // Shared memories are forced to Standalone, overriding whatever TECHSTATE
                    // gave.
                    Type = TranslationMemoryTypes.Standalone;
                    break;
                default:
                    Source = TranslationMemorySources.Undefined;
                    break;

            }

            //typ            
            long roleType = (long)dr["TMTYPE"];
            // TMTYPE is unboxed as long and mapped onto Role, and unknown codes give Undefined.
            switch (roleType)
            {
                case Constants.TMRole_Standard:
                    Role = TranslationMemoryRoles.Standard;
                    break;
                case Constants.TMRole_FastProject:
                    Role = TranslationMemoryRoles.FastProject;
                    break;
                case Constants.TMRole_FastProjectCollector:
                    Role = TranslationMemoryRoles.FastProjectCollector;
                    break;
                default:
                    Role = TranslationMemoryRoles.Undefined;
                    break;
            }
        }

        public void AddLanguage(SystemLanguage language)
        {
            // No duplicate check is made here.
            _languages.Add(language);
        }

        public void AddLanguage(long languageId, SystemLanguageCollection languages)
        {
            // Resolves the id against the supplied collection and adds only the first match; an id
            // that is not found is ignored without error.
            SystemLanguage language =
                (from l in languages where l.Id == languageId select l).FirstOrDefault();
            if (language != null)
                AddLanguage(language);
        }

        public void AddTargetLanguage(SystemLanguage language)
        {
            // Creates the collection lazily, and from then on TranslationLanguages shows a
            // language pair.
            if (_targetLanguages == null)
                _targetLanguages = new SystemLanguageCollection();
            _targetLanguages.Add(language);
        }

        public void AddTargetLanguage(long languageId, SystemLanguageCollection languages)
        {
            // Same lookup as the source-language overload: only the first match is added, and an
            // unknown id is ignored.
            SystemLanguage language =
                (from l in languages where l.Id == languageId select l).FirstOrDefault();
            if (language != null)
                AddTargetLanguage(language);
        }

        public void AddFirmWithAccess(string firm)
        {
            // Builds a comma-separated list, so adding "A" and then "B" gives "A, B". A repeated
            // name is appended again.
            if (string.IsNullOrEmpty(FirmsWithAccess))
                FirmsWithAccess = firm;
            else
                FirmsWithAccess += ", " + firm;
        }

        public void AddMasterForClient(long clientId, string clientName)
        {
            // A repeated client id is ignored, and the name given first is kept.
            if (MasterForClients.Keys.Contains(clientId))
                return;
            MasterForClients.Add(clientId, clientName);
        }

        public void FindMasterForClient(DirectClientCollection directClients)
        {
            // Registers each direct client whose master memory id equals this Id. Calling it again
            // adds nothing for clients already registered.
            foreach (var item in directClients.Where(c => c.MasterTranslationMemory == this.Id))            
                AddMasterForClient(item.Id, item.Name);            
        }

        /// <summary>
        /// Vytvori novou kopii objektu na druhe adrese
        /// </summary>
        /// <returns></returns>
        public TranslationMemory Copy()
        {
            // Shallow copy: the clone shares MasterForClients and both language collections with
            // the original. The copy constructor differs, because it gives the new instance its
            // own MasterForClients.
            return (TranslationMemory)MemberwiseClone();
        }

        public override string ToString()
        {
            // For example, Id 42 and Name "Legal" give "42 - Legal".
            return this.Id + " - " + this.Name;
        }

        #endregion
    }


    /// <summary>
    /// Joins a translation memory with the project it belongs to, carrying the project's name,
    /// manager, language codes, dates and progress beside the copied memory fields.
    /// </summary>
    [Serializable]
    public class ProjectLinked : ProjectTranslationMemory
    {
        #region Properties

        /// <summary>
        /// Non-nullable project id, set from project.Id by the linking constructor.
        /// </summary>
        public long ProjectId
        {
            get;
            set;
        }

        public string ProjectName
        {
            get;
            set;
        }

        public long ManagerId
        {
            get;
            set;
        }

        public string ManagerName
        {
            get;
            set;
        }

        public string SourceLanguageCode
        {
            get;
            set;
        }

        public string TargetLanguageCode
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the project's client firm id only when the project uses a user-defined client, and
        /// null otherwise.
        /// </summary>
        public long? ProjectMyClient
        {
            get;
            set;
        }

        /// <summary>
        /// The UTC values are the stored form; CreationDate, StartDate and EndDate convert with the
        /// current time zone on each get and set.
        /// </summary>
        public DateTime CreationDateUtc
        {
            get;
            set;
        }

        public DateTime StartDateUtc
        {
            get;
            set;
        }

        public DateTime EndDateUtc
        {
            get;
            set;
        }
        public DateTime CreationDate
        {
            get
            {
                return TimeZone.CurrentTimeZone.ToLocalTime(CreationDateUtc);
            }
            set
            {
                CreationDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value);
            }
        }
        public DateTime StartDate
        {
            get
            {
                return TimeZone.CurrentTimeZone.ToLocalTime(StartDateUtc);
            }
            set
            {
                StartDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value);
            }
        }
        public DateTime EndDate
        {
            get
            {
                return TimeZone.CurrentTimeZone.ToLocalTime(EndDateUtc);
            }
            set
            {
                EndDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value);
            }
        }

        public int Progress
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        public ProjectLinked()
            : base()
        {
        }

        public ProjectLinked(TranslationMemory translationMemory, Project project)
            : base()
        {
            // Copies the memory first so that the project values assigned below replace the copied
            // ClientFirmName, OwnerFirmId and OwnerFirmName; reversing the order would lose the
            // project values. ClientFirm itself keeps the memory's value.
            base.CopyFrom(translationMemory);
            ProjectId = project.Id;
            ProjectName = project.Name;
            ManagerId = project.Manager;
            ManagerName = project.ManagerName;

            SourceLanguageCode = project.SourceLanguageCode;
            TargetLanguageCode = project.TargetLanguageCode;

            CreationDateUtc = project.CreationDateUtc;
            StartDateUtc = project.StartDateUtc;
            EndDateUtc = project.EndDateUtc;
            Progress = project.Progress;

            // For example, a project with ClientFirmId 15 and ClientType UserDefinedClient gives
            // 15, and any other client type gives null.
            ProjectMyClient = project.ClientType == ProjectClientTypes.UserDefinedClient ? (long?)project.ClientFirmId : null;

            ClientFirmName = project.ClientFirmName;

            OwnerFirmId = project.OwnerFirm;
            OwnerFirmName = project.OwnerName;
            // True only for projects whose source is External.
            PassedWithProject = project.Source == ProjectSources.External;
        }

        #endregion
    }
}
