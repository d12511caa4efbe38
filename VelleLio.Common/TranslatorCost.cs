/*
 * Holds one translator's cost summary for one task type and language pair: project count,
 * purchase-order and invoice totals, each with its currency, and an average rate. The DataRow
 * constructor fills almost every field in one pass, and the switch at its end turns a numeric
 * service code into a ProjectWorkTasks value. MotherLanguageId and TaskName are not read from the
 * row, so they keep their defaults until set by a caller. All other members are plain get/set
 * properties with no checks.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// Summary description for TranslatorCost.
    /// </summary>
    [Serializable]
    public class TranslatorCost
    {
        private long translatorId;
        private string translatorName;
        private long motherLanguageId;
        private string motherLanguage;
        private ProjectWorkTasks taskType;
        private string taskName;
        private string languages;
        private int projectCount;
        /// <summary>
        /// The money fields are doubles, though the constructor reads them as single-precision
        /// values, so they carry only float precision. For example, a stored 0.1f becomes about
        /// 0.100000001490116 as a double.
        /// </summary>
        private double pos;
        private string pocurrShort;
        private double invoices;
        private string invcurrShort;
        private double averageRate;
        private string curr;

        #region | Public Properties
        public long TranslatorId
        {
            get { return translatorId; }
            set { translatorId = value; }
        }
        public string TranslatorName
        {
            get { return translatorName; }
            set { translatorName = value; }
        }
        public long MotherLanguageId
        {
            get { return motherLanguageId; }
            set { motherLanguageId = value; }
        }
        public string MotherLanguage
        {
            get { return motherLanguage; }
            set { motherLanguage = value; }
        }
        public ProjectWorkTasks TaskType
        {
            get { return taskType; }
            set { taskType = value; }
        }
        public string TaskName
        {
            get { return taskName; }
            set { taskName = value; }
        }
        public string Languages
        {
            get { return languages; }
            set { languages = value; }
        }
        public int ProjectCount
        {
            get { return projectCount; }
            set { projectCount = value; }
        }
        public double POs
        {
            get { return pos; }
            set { pos = value; }
        }
        public string POCurrencyShort
        {
            get { return pocurrShort; }
            set { pocurrShort = value; }
        }
        public double Invoices
        {
            get { return invoices; }
            set { invoices = value; }
        }
        public string InvoicesCurrencyShort
        {
            get { return invcurrShort; }
            set { invcurrShort = value; }
        }
        public double AverageRate
        {
            get { return averageRate; }
            set { averageRate = value; }
        }
        public string CurrencyShort
        {
            get { return curr; }
            set { curr = value; }
        }
        #endregion

        public TranslatorCost()
        {
        }

        #region | Public Constructors
        /// <summary>
        /// Casts such as (long), (int) and (float) unbox directly, so each column must hold exactly
        /// Int64, Int32 or Single. A DBNull or a different numeric type throws
        /// InvalidCastException.
        /// </summary>
        public TranslatorCost(DataRow dr)
            : this()
        {
            TranslatorId = (long)dr["UID"];
            // The name is built as last name, a space, then first name. If a column holds DBNull,
            // it joins in as empty text rather than throwing.
            TranslatorName = dr["ULNAME"] + " " + dr["UFNAME"];
            MotherLanguage = dr["ULANG"].ToString();
            // The language pair is written as source, spaced hyphen, target.
            Languages = dr["LSRC"] + " - " + dr["LTRG"];
            ProjectCount = (int)dr["PCNT"];
            POs = (float)dr["OVAL"];
            POCurrencyShort = dr["OCURR"].ToString();
            Invoices = (float)dr["IVAL"];
            InvoicesCurrencyShort = dr["ICURR"].ToString();
            AverageRate = (float)dr["AVGPRICE"];
            CurrencyShort = dr["UCURR"].ToString();

            // 1 Translation
            // 2 Proofreading
            // 3 Terminology
            switch ((long)dr["TSERVICE"])
            {
                case 1:
                    TaskType = ProjectWorkTasks.Translation;
                    break;
                case 2:
                    TaskType = ProjectWorkTasks.Proofreading;
                    break;
                case 3:
                    TaskType = ProjectWorkTasks.Terminology;
                    break;
                // Any code outside 1 to 3, such as 0 or 4, is accepted without error and maps to
                // Undefined.
                default:
                    TaskType = ProjectWorkTasks.Undefined;
                    break;
            }
        }
        #endregion
    }
}
