using System;
using System.ComponentModel;
using System.Linq;

namespace VelleLio.Common
{
    [Serializable]
    public class SystemLanguageCollection : BindingList<SystemLanguage>
    {
        /// <summary>
        /// Lists the language codes in list order, for example "de, fr".
        /// </summary>
        public override string ToString()
        {
            // An empty list prints the word "Empty" instead of an empty string.
            if (this.Count > 0)
                return string.Join(", ", this.Select(x => x.Code).ToArray());
            else
                return "Empty";
        }
    }
}
