using System;

namespace VelleLio.Common
{
    /// <summary>
    /// A file stored with a project.
    /// </summary>
    [Serializable]
    public class ProjectFile
    {
        /// <summary>
        /// Unique identifier of the file.
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// File name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Kind of the file, which decides the folder it is listed in.
        /// </summary>
        public ProjectFileTypes Type { get; set; }
        /// <summary>
        /// Subfolder path within its folder, ending with a backslash; empty for the root.
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// Id of the custom folder holding the file; null for a file outside any custom folder.
        /// </summary>
        public long? Folder { get; set; }
    }
}
