/*
 * Holds one worker's estimated amount for one task. The currency is given both as an id and as its
 * short code, so the item prints without a lookup.
 */
using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Estimated cost of one worker's task.
    /// </summary>
    [Serializable]
    public class ProjectCostItem
    {
        public ProjectWorkTasks Task { get; set; }
        public long WorkerId { get; set; }
        public string WorkerName { get; set; }
        public double Amount { get; set; }
        public long CurrencyId { get; set; }
        public string CurrencyShort { get; set; }
    }
}
