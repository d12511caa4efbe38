/*
 * Serializable record pairing one project with one worker, carrying the IDs and names of the
 * project, the worker and two kinds of client, plus optional word counts, amounts, rates and
 * currencies for translation and for proofreading. Its only logic is choosing which client name to
 * show.
 */
using System;
using VelleLio.Common;

namespace VelleLio.Common {
    [Serializable]
    public class WordcountsItem {
        public long ProjectId { get; set; }
        public string ProjectName { get; set; }
        public long WorkerId { get; set; }
        public string WorkerName { get; set; }
        public long SystemClientId { get; set; }
        public string SystemClientName { get; set; }
        public long DirectClientId { get; set; }
        public string DirectClientName { get; set; }
        /// <summary>
        /// Falls back to SystemClientName only when DirectClientName is exactly ""; a null
        /// DirectClientName is returned as null.
        /// </summary>
        public string ClientName { get { if (this.DirectClientName != "") return this.DirectClientName; else return this.SystemClientName; } }

        /// <summary>
        /// Each stage has its own nullable set of figures, so either stage can be absent for an
        /// item.
        /// </summary>
        public int? TranslationWords { get; set; }
        public double? TranslationAmount { get; set; }
        public double? TranslationRate { get; set; }
        public long? TranslationCurrencyId { get; set; }
        public string TranslationCurrencyShort { get; set; }

        public int? ProofreadingWords { get; set; }
        public double? ProofreadingAmount { get; set; }
        public double? ProofreadingRate { get; set; }
        public long? ProofreadingCurrencyId { get; set; }
        public string ProofreadingCurrencyShort { get; set; }
    }
}
