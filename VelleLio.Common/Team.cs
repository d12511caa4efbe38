using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// A team of translators.
    /// </summary>
    [Serializable]
    public class Team
    {
        public long Id { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Reads TEAMID and TEAMDESC.
        /// </summary>
        public Team(DataRow dr)
        {
            Id = (long)dr["TEAMID"];
            Description = dr["TEAMDESC"].ToString();
        }
    }
}
