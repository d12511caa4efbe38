/*
 * Holds one invoice row loaded from a DataRow. The date is kept in UTC and converted to and from
 * local time on access. A negative specification id marks the invoice as locked.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class Invoice
    {
        public long Id { get; set; }

        public long ProjectId { get; set; }
        public string ProjectName { get; set; }

        /// <summary>
        /// Both directions use the machine's current time zone, so only DateUtc is stored.
        /// </summary>
        public DateTime Date { get => TimeZone.CurrentTimeZone.ToLocalTime(DateUtc); set => DateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        public DateTime DateUtc { get; set; }

        public string IssuerFirmName { get; set; }
        public long IssuerId { get; set; }
        public string IssuerName { get; set; }

        public string RecipientFirmName { get; set; }
        public long RecipientId { get; set; }
        public string RecipientName { get; set; }

        public double Amount { get; set; }
        public long CurrencyId { get; set; }
        public string CurrencyShort { get; set; }

        public long? InvoiceSpecificationId { get; set; }

        /// <summary>
        /// For example, -3 is locked, while 5 or null is not.
        /// </summary>
        public bool IsLocked { get => InvoiceSpecificationId is not null && InvoiceSpecificationId < 0; }

        public string Comment { get; set; }

        public Invoice() { }

        /// <summary>
        /// LoadDataRow is virtual, so a derived override runs here, before the derived constructor
        /// body.
        /// </summary>
        public Invoice(DataRow dr) : this() => LoadDataRow(dr);

        public virtual void LoadDataRow(DataRow dr)
        {
            Id = (long)dr["INVID"];
            ProjectId = (long)dr["PID"];
            // Assigning through Date treats the database value as local time and stores it
            // converted to UTC.
            Date = (DateTime)dr["INVDATE"];

            ProjectName = dr["PROJECTNAME"].ToString();

            // The boxed value must be unboxed as float before widening; a direct (double) cast
            // would throw.
            Amount = (double)(float)dr["INVVALUE"];
            CurrencyId = (long)dr["INVCURRENCY"];
            CurrencyShort = (string)dr["CURRSHORT"];

            IssuerId = (long)dr["UID"];
            // Stored as last name, space, first name. A DBNull part adds an empty string.
            IssuerName = dr["USERLNAME"] + " " + dr["USERFNAME"];
            IssuerFirmName = dr["USERCLIENTNAME"].ToString();

            RecipientId = (long)dr["MNGRID"];
            RecipientName = dr["MNGRLNAME"] + " " + dr["MNGRFNAME"];
            RecipientFirmName = dr["MNGRCLIENTNAME"].ToString();

            // These columns are optional, so rows from queries without them still load. DBNull
            // becomes null.
            if (dr.Table.Columns.Contains("IGRPID"))
                InvoiceSpecificationId = DBNull.Value.Equals(dr["IGRPID"]) ? default(long?) : (long)dr["IGRPID"];

            if (dr.Table.Columns.Contains("COMMENT"))
                Comment = dr["COMMENT"].ToString();
        }
    }
}
