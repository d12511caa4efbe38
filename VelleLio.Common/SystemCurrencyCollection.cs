/*
 * Holds currencies as a bindable list filled with one SystemCurrency per DataTable row, and
 * resolves a currency Id to its abbreviation.
 */
using System;
using System.Data;
using System.Linq;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class SystemCurrencyCollection : BindingList<SystemCurrency>
    {
        public SystemCurrencyCollection()
        {
        }

        public SystemCurrencyCollection( DataTable dt )
        {
            LoadDataTable( dt );
        }

        public void LoadDataTable( DataTable dt )
        {
            // Clearing first means a reload replaces the list rather than appending to it.
            Clear( );

            foreach( DataRow dr in dt.Rows )
                Add( new SystemCurrency( dr ) );
        }

        public string GetAbbreviation(long id)
        {
            // The first currency with a matching Id wins, and an empty string is returned when
            // none matches.
            SystemCurrency curr = this.FirstOrDefault(c => c.Id == id);
            if (curr != null) return curr.Abbreviation;
            return "";
        }
    }
}
