/*
 * Holds one priced word-count line of an offer, loaded from a row, whose Total is used in the
 * offer's per-task sums.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class OfferAnalysisItem
    {
        public int Number { get; set; }
        public string Description { get; set; }
        public int Words { get; set; }
        public double Price { get; set; }
        public int Discount { get; set; }

        public double Total
        {
            // Applies a percentage discount. Example: Price 0.1, Words 1000 and Discount 20 give
            // 0.1 * 1000 * 80 / 100 = 80.
            get { return Price * Words * (100 - Discount) / 100; }
        }

        public ProjectWorkTasks Task { get; set; }

        public OfferAnalysisItem()
        {
        }

        public OfferAnalysisItem(DataRow dr) : this()
        {
            LoadDataRow(dr);
        }

        public void LoadDataRow(DataRow dr)
        {
            Number = (int) dr["NUMB"];
            Description = dr["DESCR"].ToString();
            Words = (int) dr["WORDCNT"];
            Discount = (int) dr["DISCNT"];
            Price = (float) dr["WORDPRICE"];
            // A TSERVICE value of 1 means proofreading, and every other value means translation.
            Task = (long) dr["TSERVICE"] == 1 ? ProjectWorkTasks.Proofreading : ProjectWorkTasks.Translation;
        }

        public OfferAnalysisItem Copy()
        {
            return (OfferAnalysisItem) MemberwiseClone();
        }
    }
}
