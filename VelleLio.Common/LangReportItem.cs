/*
 * Holds one report row keyed by a source and target language pair: ids and codes for both
 * languages, a currency code, translation and proofreading word counts with their average rates,
 * and two sums. The parameterless constructor leaves every field at its default for manual
 * filling. The DataRow constructor copies each value from a fixed column name, and
 * LangReportItemCollection uses it to create one item per table row.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class LangReportItem
    {
        private long iSourceLangId;
        public long SourceLangId {
            get { return iSourceLangId; }
            set { iSourceLangId= value; }
        }
        private long iTargetLangId;
        public long TargetLangId {
            get { return iTargetLangId; }
            set { iTargetLangId= value; }
        }
        private string iSourceLangCode;
        public string SourceLangCode {
            get { return iSourceLangCode; }
            set { iSourceLangCode= value; }
        }
        private string iTargetLangCode;
        public string TargetLangCode {
            get { return iTargetLangCode; }
            set { iTargetLangCode= value; }
        }
        private string iCurrencyShort;
        public string CurrencyShort {
            get { return iCurrencyShort; }
            set { iCurrencyShort= value; }
        }
        private int iTranslationWords;
        public int TranslationWords {
            get { return iTranslationWords; }
            set { iTranslationWords= value; }
        }
        private double iTranslationAverageRate;
        public double TranslationAverageRate {
            get { return iTranslationAverageRate; }
            set { iTranslationAverageRate= value; }
        }
        private int iProofreadingWords;
        public int ProofreadingWords {
            get { return iProofreadingWords; }
            set { iProofreadingWords= value; }
        }
        private double iProofreadingAverageRate;
        public double ProofreadingAverageRate {
            get { return iProofreadingAverageRate; }
            set { iProofreadingAverageRate= value; }
        }
        private double iPOSum;
        public double POSum {
            get { return iPOSum; }
            set { iPOSum= value; }
        }
        private double iInvoiceSum;
        public double InvoiceSum {
            get { return iInvoiceSum; }
            set { iInvoiceSum= value; }
        }

        public LangReportItem()
        {
        }
        
        /// <summary>
        /// Every column must exist and be non-null. A missing column throws ArgumentException, and
        /// DBNull fails the casts with InvalidCastException. The three string columns go through
        /// ToString instead, so DBNull there becomes text and does not throw.
        /// </summary>
        public LangReportItem(DataRow drItem)
            : this()
        {
            // An unboxing cast needs the exact stored type, so a column holding Int32 here throws
            // InvalidCastException instead of converting.
            this.SourceLangId = (long)drItem["LSRCID"];
            this.TargetLangId = (long)drItem["LTRGID"];
            this.SourceLangCode = drItem["LSRC"].ToString();
            this.TargetLangCode = drItem["LTRG"].ToString();
            this.CurrencyShort = drItem["CURR"].ToString();
            this.TranslationWords = (int)drItem["TWORDCNT"];
            // The stored value must be a Single. It is unboxed as float and then widened to
            // double, so a stored 0.1f becomes about 0.100000001, not exactly 0.1.
            this.TranslationAverageRate = (float)drItem["TAVG"];
            this.ProofreadingWords = (int)drItem["RWORDCNT"];
            this.ProofreadingAverageRate = (float)drItem["RAVG"];
            this.POSum = (float)drItem["OVAL"];
            this.InvoiceSum = (float)drItem["IVAL"];
        }
    }
}
