/*
 * Describes one repository file by adding a database id, an exclusion flag and two availability
 * flags to the name and path inherited from GitHubServerElement. An instance is built empty,
 * loaded from a database row, or wrapped around a server element found on the repository side, and
 * all three start with every flag false.
 */
using System;
using System.Data;

namespace VelleLio.Common.GitHub
{
    /// <summary>
    /// File list from a GitHub or server respository
    /// </summary>
    [Serializable]
    public class GitHubFile : GitHubServerElement
    {
        private long _id;
        private bool _excluded;
        private bool _availableTU;
        private bool _availableGIT;

        public long Id { get { return _id; } set { _id = value; } }
        public bool Excluded { get { return _excluded; } set { _excluded = value; } }
        public bool AvailableInTU { get { return _availableTU; } set { _availableTU = value; } }
        public bool AvailableInGIT { get { return _availableGIT; } set { _availableGIT = value; } }

        public GitHubFile()
        {
            Excluded = false;
            AvailableInGIT = false;
            AvailableInTU = false;
        }

        public GitHubFile(DataRow drFile) : this() { LoadDataRow(drFile); }

        /// <summary>
        /// Wraps an element found on the server side; Id -1 marks a file that has no database row
        /// yet, and only Name and Path are copied.
        /// </summary>
        public GitHubFile(GitHubServerElement serverFile) : this()
        {
            Id = -1;
            Name = serverFile.Name;
            Path = serverFile.Path;
        }


        /// <summary>
        /// Sets only Id, Name, Path and Excluded, so both availability flags keep the false set by
        /// the chained default constructor; Excluded is true for any nonzero GFEXCLUDED integer.
        /// </summary>
        public void LoadDataRow(DataRow drFile)
        {
            Id = (long)drFile["GFID"];
            Name = drFile["GFNAME"].ToString();
            Path = drFile["GITNAME"].ToString();
            Excluded = (int)drFile["GFEXCLUDED"] != 0;
        }
    }
}
