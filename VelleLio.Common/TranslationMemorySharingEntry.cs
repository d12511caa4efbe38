/*
 * Links a firm and a granting user with an optional validity window, loaded from a database row by
 * LoadDataRow or its constructor. Both window bounds are nullable and stored in UTC. From and To
 * give local-time views that pass null through unchanged.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class TranslationMemorySharingEntry
    {

        #region Properties

        private long id;
        public long Id { get { return id; } set { id = value; } }

        private long firmId;
        public long FirmId { get { return firmId; } set { firmId = value; } }

        private string firmName;
        public string FirmName { get { return firmName; } set { firmName = value; } }

        private long grantorId;
        public long GrantorId { get { return grantorId; } set { grantorId = value; } }

        private string grantorName;
        public string GrantorName { get { return grantorName; } set { grantorName = value; } }

        #region From

        private DateTime? fromUtc;
        public DateTime? FromUtc { get { return fromUtc; } set { fromUtc = value; } }

        /// <summary>
        /// Null stays null in both directions. Any other value is converted between local time and
        /// UTC, so reading back a local value just set returns the same instant.
        /// </summary>
        public DateTime? From
        {
            get { return FromUtc != null ? FromUtc.Value.ToLocalTime() : (DateTime?)null; }
            set { FromUtc = value != null ? value.Value.ToUniversalTime() : (DateTime?)null; }
        }

        #endregion

        #region To

        private DateTime? toUtc;
        public DateTime? ToUtc { get { return toUtc; } set { toUtc = value; } }

        public DateTime? To
        {
            get { return ToUtc != null ? ToUtc.Value.ToLocalTime() : (DateTime?)null; }
            set { ToUtc = value != null ? value.Value.ToUniversalTime() : (DateTime?)null; }
        }

        #endregion

        #endregion Properties

        public TranslationMemorySharingEntry()
        {
        }
        
        public TranslationMemorySharingEntry(DataRow drEntry)
        {
            LoadDataRow(drEntry);
        }

        /// <summary>
        /// TMSID, CLID and GRANTOR must be non-null Int64 values or the casts throw. Only DFROM and
        /// DTO may be DBNull, and each then becomes a null bound rather than an exception.
        /// </summary>
        public void LoadDataRow(DataRow drEntry)
        {
            Id = (long)drEntry["TMSID"];
            FirmId = (long)drEntry["CLID"];
            FirmName = drEntry["CLNAME"].ToString();
            GrantorId = (long)drEntry["GRANTOR"];
            // A DBNull name part turns into an empty string, leaving the joining space in the
            // result.
            GrantorName = drEntry["GRANTORLNAME"] + " " + drEntry["GRANTORFNAME"];
            // Assigned through From and To, so the stored dates are taken as local time and kept
            // as UTC.
            From = !DBNull.Value.Equals(drEntry["DFROM"]) ? (DateTime)drEntry["DFROM"] : (DateTime?)null;
            To = !DBNull.Value.Equals(drEntry["DTO"]) ? (DateTime)drEntry["DTO"] : (DateTime?)null;
        }
    }
}
