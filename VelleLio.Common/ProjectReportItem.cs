/*
 * Holds one row of a project financial report, filled from a DataRow with project, client,
 * language and money columns. Its state comes from the mapping in Project, and its dates are
 * stored as UTC with local-time views; ProjectReportItemCollection creates one item per table row.
 */
using System.Data;

namespace VelleLio.Common
{
    using System;

    [Serializable]
    public class ProjectReportItem
    {
        public long ProjectId { get; set; }
        public string ProjectName { get; set; }
        public long? DirectClientId { get; set; }
        public long? SystemClientId { get; set; }
        public string ClientName { get; set; }
        public string Languages { get; set; }
        public DateTime StartDateUtc { get; set; }

        /// <summary>
        /// These use DateTime.ToLocalTime and ToUniversalTime, which depend on Kind. An Unspecified
        /// value is treated as local by ToUniversalTime, and a Utc value is left unchanged by it.
        /// </summary>
        public DateTime StartDate
        {
            get { return StartDateUtc.ToLocalTime(); }
            set { StartDateUtc = value.ToUniversalTime(); }
        }
        public DateTime EndDateUtc { get; set; }
        public DateTime EndDate
        {
            get { return EndDateUtc.ToLocalTime(); }
            set { EndDateUtc = value.ToUniversalTime(); }
        }
        public long ProjectManagerId { get; set; }
        public string ProjectManagerName { get; set; }

        public ProjectStates ProjectState { get; set; }
        public double POSum { get; set; }
        public double InvoiceSum { get; set; }
        public double TotalCost { get; set; }
        public double Profit { get; set; }
        public double ProfitPercent { get; set; }
        public double Sales { get; set; }
        public long Currency { get; set; }
        public string CurrencyShort { get; set; }

        #region Constructors

        public ProjectReportItem()
        {
        }

        public ProjectReportItem(DataRow drItem)
            : this()
        {
            ProjectId = (long)drItem["PID"];
            ProjectName = drItem["PNAME"].ToString();

            // Joined like Project.Languages, for example "en - de"; a DBNull code becomes empty.
            Languages = drItem["LSRC"] + " - " + drItem["LTRG"];
            StartDate = (DateTime)drItem["PSTART"];
            EndDate = (DateTime)drItem["PEND"];

            // Not read from the row: ProjectManagerId and Currency are always 0 here, so only the
            // name and CURRSHORT identify the manager and currency.
            ProjectManagerId = 0;

            ProjectManagerName = drItem["ULNAME"] + " " + drItem["UFNAME"];

            // Each money column is unboxed as float, so it must be a non-null single-precision
            // value; it is then widened to double.
            POSum = (float)drItem["POS"];
            InvoiceSum = (float)drItem["INVOICE"];
            TotalCost = (float)drItem["TOTALCOST"];
            Profit = (float)drItem["PROFIT"];
            ProfitPercent = (float)drItem["PROFITPRCNT"];
            Sales = (float)drItem["OFFER"];
            Currency = 0;
            CurrencyShort = drItem["CURRSHORT"].ToString();

            // direct client
            ClientName = (DBNull.Value.Equals(drItem["MYCLNAME"])) ? drItem["CLIENTNAME"].ToString() : drItem["MYCLNAME"].ToString();
            // ClientName takes MYCLNAME and falls back to CLIENTNAME. Each id becomes null when
            // its column is DBNull, so both, one or neither id may be set.
            DirectClientId = (!DBNull.Value.Equals(drItem["MYCLID"])) ? (long?)drItem["MYCLID"] : (long?)null;
            SystemClientId = (!DBNull.Value.Equals(drItem["CLIENTID"])) ? (long?)drItem["CLIENTID"] : (long?)null;

            // Uses the same mapping as Project, so an unknown PSTATE becomes Undefined.
            ProjectState = Project.StateIdToState((long)drItem["PSTATE"]);
        }

        #endregion
    }
}
