using System;

namespace VelleLio.Common.GitHub
{
    /// <summary>
    /// Information about a repository of GitHub or the local server 
    /// </summary>
    [Serializable]
    public class GitHubServerRepository
    {
        int _id;
        string _name;

        public int Id { get { return _id; } set { _id = value; } }
        public string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Returns Name unchanged, so a null Name makes ToString return null.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
