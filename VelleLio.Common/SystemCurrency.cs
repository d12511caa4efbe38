using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// A currency of the system dictionary.
    /// </summary>
    [Serializable]
    public class SystemCurrency
    {
        public long Id { get; set; }
        /// <summary>
        /// Short name, for example "EUR".
        /// </summary>
        public string Abbreviation { get; set; }

        /// <summary>
        /// Reads CURRID and CURRSHORT, the columns of the currency table.
        /// </summary>
        public SystemCurrency(DataRow dr)
        {
            Id = (long)dr["CURRID"];
            Abbreviation = dr["CURRSHORT"].ToString();
        }
    }
}
