using System;

namespace VelleLio.Common
{
    /// <summary>
    /// A member of a project team with the roles, rates and availability used for planning.
    /// </summary>
    [Serializable]
    public class ProjectTeamMember
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public bool IsTranslator { get; set; }
        public bool IsProofreader { get; set; }
        /// <summary>
        /// Words translated per day.
        /// </summary>
        public int TranslationProductivity { get; set; }
        public double TranslationRate { get; set; }
        public double ProofreadingRate { get; set; }
        public long? CurrencyId { get; set; }
        /// <summary>
        /// Id of the member who proofreads this translator's work.
        /// </summary>
        public long? Proofreader { get; set; }
        public DateTime AvailabilityStart { get; set; }
        public TimeSpan Availability { get; set; }
    }
}
