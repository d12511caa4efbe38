using System;

namespace VelleLio.Common
{
    /// <summary>
    /// One band of an analysis: the match levels from MinValue to MaxValue, or the repetitions or
    /// the context matches, with the discount given on their words.
    /// </summary>
    [Serializable]
    public class ProjectAnalysisRange
    {
        /// <summary>
        /// Label of the range, for example "95% - 99%".
        /// </summary>
        public string Range { get; set; }
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        /// <summary>
        /// Discount in whole percent.
        /// </summary>
        public int Discount { get; set; }
        public bool IsRepetitionRange { get; set; }
        public bool IsContextRange { get; set; }
        public bool Is100Range { get; set; }
        public bool IsNoMatchRange { get; set; }

        /// <summary>
        /// Returns the value less the discount; for example 200 at a discount of 25 gives 150.
        /// </summary>
        public double ApplyDiscount(double value)
        {
            return value * (100 - Discount) / 100;
        }

        /// <summary>
        /// The label with the match levels, for example "95% - 99% (95-99)", which keeps each
        /// range of an analysis apart.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1}-{2})", Range, MinValue, MaxValue);
        }
    }
}
