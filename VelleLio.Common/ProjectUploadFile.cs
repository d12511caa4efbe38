using System;

namespace VelleLio.Common
{
    /// <summary>
    /// A file being uploaded to a project in chunks.
    /// </summary>
    [Serializable]
    public class ProjectUploadFile
    {
    }
}
