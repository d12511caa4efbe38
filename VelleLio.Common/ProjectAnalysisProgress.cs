using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Progress of a project analysis.
    /// </summary>
    [Serializable]
    public class ProjectAnalysisProgress
    {
    }
}
