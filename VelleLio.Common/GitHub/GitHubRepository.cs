/*
 * Describes a GitHub repository as stored in the database: name, description, access token,
 * manager, synchronization schedule and the linked server repository with its projects.
 * LoadDataRow fills the scalar fields and replaces ServerRepository with one built from the row's
 * GITID and GITNAME columns, while Manager and Projects are not read from the row. Two static
 * methods map the schedule enum to and from the integer stored in the database, and the loader
 * uses one of them for GRSYNCPERIOD.
 */
using System;
using System.Data;

namespace VelleLio.Common.GitHub
{
    /// <summary>
    /// Contains additional information about a GitHub repository and link to matching server repository.
    /// </summary>
    [Serializable]
    public class GitHubRepository
    {
        private long _id;
        private string _name;
        private string _gitHubToken;
        private User _manager;
        private string _description;
        private SyncrhonizationPeriod _synchronizationPeriod;
        private int _synchronizationDay;
        private TimeSpan _synchronizationTime;
        private DateTime? _lastSynchronizationUtc;
        private GitHubServerRepository _serverRepository;
        private GitHubProjectCollection _projects;

        public long Id { get { return _id; } set { _id = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public string GitHubToken { get { return _gitHubToken; } set { _gitHubToken = value; } }
        public User Manager { get { return _manager; } set { _manager = value; } }
        public string Description { get { return _description; } set { _description = value; } }
        public SyncrhonizationPeriod SynchronizationPeriod { get { return _synchronizationPeriod; } set { _synchronizationPeriod = value; } }
        public int SynchronizationDay { get { return _synchronizationDay; } set { _synchronizationDay = value; } }
        public TimeSpan SynchronizationTime { get { return _synchronizationTime; } set { _synchronizationTime = value; } }
        /// <summary>
        /// Same local-time view over the UTC field as on GitHubProject; the row loader writes
        /// through this property, not the UTC one.
        /// </summary>
        public DateTime? LastSynchronization { get { return LastSynchronizationUtc.HasValue ? LastSynchronizationUtc.Value.ToLocalTime() : (DateTime?)null; } set { LastSynchronizationUtc = value.HasValue ? value.Value.ToUniversalTime() : (DateTime?)null; } }
        public DateTime? LastSynchronizationUtc { get { return _lastSynchronizationUtc; } set { _lastSynchronizationUtc = value; } }
        public GitHubServerRepository ServerRepository { get { return _serverRepository; } set { _serverRepository = value; } }
        public GitHubProjectCollection Projects { get { return _projects; } set { _projects = value; } }

        /// <summary>
        /// Gives ServerRepository and Projects empty objects so they are not null right after
        /// construction.
        /// </summary>
        public GitHubRepository()
        {
            ServerRepository = new GitHubServerRepository();
            Projects = new GitHubProjectCollection();
        }

        public GitHubRepository(DataRow drRepo)
        {
            LoadDataRow(drRepo);
        }

        /// <summary>
        /// Load repository information
        /// </summary>
        /// <param name="drRepo">result of query to load repository</param>
        public void LoadDataRow(DataRow drRepo)
        {
            Id = (long)drRepo["GRID"];
            Name = drRepo["GRNAME"].ToString();
            Description = drRepo["GRDESCRIPTION"].ToString();
            // A new server repository object is created on each load, replacing any instance set
            // before; its Id is cast to int, unlike the long ids read elsewhere in the row.
            ServerRepository = new GitHubServerRepository
            {
                Id = (int)drRepo["GITID"],
                Name = drRepo["GITNAME"].ToString()
            };
            GitHubToken = drRepo["GITTOKEN"].ToString();
            SynchronizationDay = (int)drRepo["GRSYNCDAY"];
            SynchronizationTime = (TimeSpan)drRepo["GRSYNCTIME"];
            // Stored values 1, 7 and 30 become Daily, Weekly and Monthly; any other stored integer
            // loads as Undefined.
            SynchronizationPeriod = DbToSyncPeriod((int)drRepo["GRSYNCPERIOD"]);
            // DBNull gives null; any other value goes through the local-to-UTC setter.
            LastSynchronization = drRepo["GRSYNCHRONIZED"] != DBNull.Value ? (DateTime)drRepo["GRSYNCHRONIZED"] : (DateTime?)null;
        }

        public override string ToString() { return string.Format("{0} - {1}", Id, Name); }

        /// <summary>
        /// Convert syncrhonization period to a database number 
        /// </summary>
        /// <param name="syncPeriod">synchronization period to convert</param>
        /// <returns>integer representing synchronization period in database</returns>
        public static int SyncPeriodToDb(SyncrhonizationPeriod syncPeriod)
        {
            // Undefined and any enum value without a case fall to int.MaxValue, which
            // DbToSyncPeriod maps back to Undefined, so Daily, Weekly, Monthly and Undefined each
            // survive a round trip; for example Weekly goes to 7 and back to Weekly.
            switch (syncPeriod)
            {
                case SyncrhonizationPeriod.Daily: return 1;
                case SyncrhonizationPeriod.Weekly: return 7;
                case SyncrhonizationPeriod.Monthly: return 30;
                default: return int.MaxValue;
            }
        }

        /// <summary>
        /// Convert database number representing synchronization period to <seealso cref="SyncrhonizationPeriod"/> 
        /// </summary>
        /// <param name="dbSyncPeriod">Synchronization period from database</param>
        /// <returns>corresponding synchronizationperiod</returns>
        public static SyncrhonizationPeriod DbToSyncPeriod(int dbSyncPeriod)
        {
            // Only exact matches count: a stored 14 or 0 is not rounded to a nearby period and
            // returns Undefined.
            switch (dbSyncPeriod)
            {
                case 1: return SyncrhonizationPeriod.Daily;
                case 7: return SyncrhonizationPeriod.Weekly;
                case 30: return SyncrhonizationPeriod.Monthly;
                default: return SyncrhonizationPeriod.Undefined;
            }
        }
    }
}
