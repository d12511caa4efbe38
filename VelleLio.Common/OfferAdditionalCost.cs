/*
 * Holds one additional cost line of an offer, with an internal cost and a sales value, loaded from
 * a database row.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class OfferAdditionalCost
    {
        public int Number { get; set; }
        public string Description { get; set; }
        public double Cost { get; set; }
        public double SalesValue { get; set; }

        public OfferAdditionalCost()
        {
        }

        public OfferAdditionalCost(DataRow dr) : this()
        {
            LoadDataRow(dr);
        }

        public void LoadDataRow(DataRow dr)
        {
            // Null COST or VAL columns become 0, so the offer's sums are unaffected by them.
            Cost = DBNull.Value.Equals(dr["COST"]) ? 0 : (float) dr["COST"];
            SalesValue = DBNull.Value.Equals(dr["VAL"]) ? 0 : (float) dr["VAL"];
            Description = dr["DESCR"].ToString();
            Number = (int) dr["NUMB"];
        }

        /// <summary>
        /// A shallow clone is a full copy here because all fields are value types or immutable
        /// strings.
        /// </summary>
        public OfferAdditionalCost Copy()
        {
            return (OfferAdditionalCost) MemberwiseClone();
        }

        public override string ToString()
        {
            return Description + " (" + Cost + "/" + SalesValue + ")";
        }
    }
}
