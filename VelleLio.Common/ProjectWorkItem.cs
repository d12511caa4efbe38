using System;
using System.Collections.Generic;
using System.Linq;

namespace VelleLio.Common
{
    /// <summary>
    /// One task of a worker on a range of a file's segments: Segments segment numbers counted from
    /// StartSegment, as in ProjectFilePart.
    /// </summary>
    [Serializable]
    public class ProjectWorkItem
    {
        public ProjectWorkTasks Task { get; set; }
        public long WorkerId { get; set; }
        public string WorkerName { get; set; }
        public long FileId { get; set; }
        public int StartSegment { get; set; }
        public int Segments { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int WordsForTranslation { get; set; }

        /// <summary>
        /// Returns the analysed segments the item covers, or null when the analysis has no such
        /// file.
        /// </summary>
        public IEnumerable<ProjectSegmentAnalysis> GetSegments(ProjectAnalysis analysis)
        {
            ProjectFileAnalysis file = analysis.Files.SingleOrDefault(f => f.FileId == FileId);
            if (file == null) return null;
            return file.GetSegments(StartSegment, Segments);
        }
    }
}
