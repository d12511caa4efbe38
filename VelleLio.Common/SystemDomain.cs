using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// A subject domain of the system dictionary.
    /// </summary>
    [Serializable]
    public class SystemDomain
    {
        public long Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Reads DOMAIN and DOMAINNAME, as translation memories read their domain.
        /// </summary>
        public SystemDomain(DataRow dr)
        {
            Id = (long)dr["DOMAIN"];
            Name = dr["DOMAINNAME"].ToString();
        }
    }
}
