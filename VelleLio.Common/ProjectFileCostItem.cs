using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Estimated cost of one worker's task on one file.
    /// </summary>
    [Serializable]
    public class ProjectFileCostItem : ProjectCostItem
    {
        public long FileId { get; set; }
        public string FileName { get; set; }
        public string Currency { get; set; }
        public int Words { get; set; }
        public double RatePerWord { get; set; }
    }
}
