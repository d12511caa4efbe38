using System;

namespace VelleLio.Common
{
    /// <summary>
    /// A language of the system dictionary.
    /// </summary>
    [Serializable]
    public class SystemLanguage
    {
        public long Id { get; set; }
        /// <summary>
        /// Short code, for example "de".
        /// </summary>
        public string Code { get; set; }

        public override string ToString()
        {
            return Code;
        }
    }
}
