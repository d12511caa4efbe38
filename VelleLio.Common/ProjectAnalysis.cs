using System;
using System.Collections.Generic;

namespace VelleLio.Common
{
    /// <summary>
    /// Word-count analysis of a project: the analysis of each file and the match ranges it is
    /// reported in.
    /// </summary>
    [Serializable]
    public class ProjectAnalysis
    {
        public List<ProjectFileAnalysis> Files { get; set; }
        public ProjectAnalysisRangeCollection Ranges { get; set; }

        public ProjectAnalysis()
        {
            Files = new List<ProjectFileAnalysis>();
            Ranges = new ProjectAnalysisRangeCollection();
        }
    }
}
