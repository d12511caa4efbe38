using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Estimated cost of one worker's task in one match range.
    /// </summary>
    [Serializable]
    public class ProjectMemberCostItem : ProjectCostItem
    {
        public string MatchRange { get; set; }
        public int Words { get; set; }
        public double RatePerWord { get; set; }
    }
}
