using System;
using System.Collections.Generic;

namespace VelleLio.Common
{
    /// <summary>
    /// Plain data holder for one dashboard period; being Serializable lets it pass between
    /// processes with every property copied as is.
    /// </summary>
    [Serializable]
    public class StatisticsGeneral
    {
        /// <summary>
        /// Datetime value representing the UTC start date of the definition of the dashboard data.
        /// </summary>
        public DateTime StartDateUtc { get; set; }

        /// <summary>
        /// Datetime value expressed in the client timezone that represents the time and date that the dashboard data should start.
        /// </summary>
        public DateTime StartDate
        {
            // The UTC value is the stored one; reading converts to the machine's local zone, so
            // two clients in different zones see different StartDate values for the same data.
            get { return StartDateUtc.ToLocalTime(); }
            // ToUniversalTime treats an Unspecified-kind value as local, so a date already in UTC
            // but not marked so gets shifted by the local offset.
            set { StartDateUtc = value.ToUniversalTime(); }
        }

        /// <summary>
        /// Datetime value representing the UTC end date of the definition of the dashboard data.
        /// </summary>
        public DateTime EndDateUtc { get; set; }

        /// <summary>
        /// Datetime value expressed in the client timezone that represents the time and date that the dashboard data should end.
        /// </summary>
        public DateTime EndDate
        {
            // Same rule as StartDate: EndDateUtc is authoritative and this view depends on the
            // reading machine's time zone.
            get { return EndDateUtc.ToLocalTime(); }
            set { EndDateUtc = value.ToUniversalTime(); }
        }

        /// <summary>
        /// Number of projects that have occured within the defined period.
        /// Projects, in this case, has been defined as an end-to-erd Translate action of any type. Other project types will not be counted in the statistics.
        /// </summary>
        public int Projects { get; set; }

        /// <summary>
        /// Amount of words translated in Projects that have occured within the defined period.
        /// </summary>
        public int WordsTranslated { get; set; }

        /// <summary>
        /// Total amount of terms that have been created during the timeframe.
        /// </summary>
        public int TermsCreated { get; set; }

        /// <summary>
        /// Count of translators that were contributing to the projects in the defined period.
        /// </summary>
        public int Translators { get; set; }

        /// <summary>
        /// Dictionary holding the cost of the transactions that are the source of the Statistics, i.e. the value represents the ROI of the project, without taking costs caused by the translation suite.
        /// The Key of the dictionary represents the language code of the cost.
        /// </summary>
        public Dictionary<string, double> Costs { get; set; }

        /// <summary>
        /// The savings percentage is calculated in the following way:
        /// ROI / (ROI + Translation Suite Costs) * 100
        /// </summary>
        public double SavingsPercentage { get; set; }

        public StatisticsGeneral()
        {
            // Costs starts empty rather than null, so callers can add per-language entries at
            // once; the setter can still replace it with null.
            Costs = new Dictionary<string, double>();
        }
    }
}
