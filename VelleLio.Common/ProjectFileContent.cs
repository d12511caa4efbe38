using System;

namespace VelleLio.Common
{
    /// <summary>
    /// The content of a project file.
    /// </summary>
    [Serializable]
    public class ProjectFileContent
    {
    }
}
