using System;

namespace VelleLio.Common.GitHub
{
    /// <summary>
    /// Information about a file / directory on a GitHub repository
    /// </summary>
    [Serializable]
    public class GitHubServerElement
    {
        private string _name;
        private string _path;

        public string Name { get { return _name; } set { _name = value; } }
        public string Path { get { return _path; } set { _path = value; } }

        /// <summary>
        /// Path is left out. A null Name formats as an empty string.
        /// </summary>
        public override string ToString() { return string.Format("{0}", Name); }
    }
}
