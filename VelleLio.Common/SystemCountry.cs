using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// A country of the system dictionary.
    /// </summary>
    [Serializable]
    public class SystemCountry
    {
        public long Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Reads COUNTRYID and COUNTRYNAME.
        /// </summary>
        public SystemCountry(DataRow dr)
        {
            Id = (long)dr["COUNTRYID"];
            Name = dr["COUNTRYNAME"].ToString();
        }
    }
}
