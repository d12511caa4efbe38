/*
 * Serializable row of work-in-progress money figures for part of a project: income, cost and
 * profit in one currency, with client and project names. It is created either empty or from a
 * DataRow, whose constructor hands the row to LoadDataRow to copy the columns. ToString renders a
 * one-line summary.
 */
using System;
using System.Data;
using VelleLio.Common;

namespace VelleLio.Common {
    [Serializable]
    public class WorkInProgressItem {
        public long Id { get; set; }
        public long ProjectId { get; set; }
        public string ProjectName { get; set; }
        public float ProjectPart { get; set; }
        public string ClientName { get; set; }

        public long CurrencyId { get; set; }
        public string CurrencyShort { get; set; }
        public decimal Income { get; set; }
        public decimal Cost { get; set; }
        public decimal Profit { get; set; }

        public WorkInProgressItem() : base() {
        }

        public WorkInProgressItem(DataRow drItem) : this() {
            LoadDataRow(drItem);
        }

        /// <summary>
        /// Id is not read from the row, so it stays 0; the cast columns must hold exactly the
        /// unboxed type, or a DBNull or other type throws InvalidCastException.
        /// </summary>
        private void LoadDataRow(DataRow drItem) {
            // A DBNull text column becomes "" through ToString.
            ClientName = drItem["MYCLIENTNAME"].ToString();

            // The boxed value must first be unboxed as float, because unboxing it directly to
            // decimal would throw.
            Cost = (decimal)(float)drItem["COST"];
            CurrencyId = (long)drItem["CURR"];
            CurrencyShort = drItem["CURRSHORT"].ToString();
            Income = (decimal)(float)drItem["INCOME"];
            Profit = (decimal)(float)drItem["PROFIT"];
            ProjectId = (long)drItem["PID"];
            ProjectName = drItem["PROJECTNAME"].ToString();
            ProjectPart = (float)drItem["PROJECTPART"];
        }

        public override string ToString() {
            // For example, ProjectId 12, name Alpha, profit 3.5 and EUR give "12: Alpha, Profit:
            // 3.5 EUR", with a culture-dependent decimal separator.
            return string.Format("{0}: {1}, Profit: {2} {3}",
                this.ProjectId,
                this.ProjectName,
                this.Profit,
                this.CurrencyShort);
        }
    }
}
