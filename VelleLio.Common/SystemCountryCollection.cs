using System;
using System.Data;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class SystemCountryCollection : BindingList<SystemCountry>
    {
        public SystemCountryCollection() { }

        /// <summary>
        /// Constructor to create a collection of SystemCountry objects out of a datatable
        /// </summary>
        /// <param name="dtCountries">Datatable that should contain all the fields defined in the BuildSystemCountry() function.</param>
        public SystemCountryCollection(DataTable dtCountries)
        {
            LoadDataTable(dtCountries);
        }

        /// <summary>
        /// Function that takes a datatable filled with SystemCountry objects and adds them to the collection
        /// </summary>
        /// <param name="dtCountries">Datatable filled with SystemCountry objects.</param>
        public void LoadDataTable(DataTable dtCountries)
        {
            // Clearing first makes a reload replace the list instead of appending, and raises the
            // binding list's reset to bound controls.
            Clear();

            // Each row becomes one SystemCountry; row order is kept and duplicate rows are not
            // filtered out.
            foreach (DataRow dr in dtCountries.Rows)
                this.Add(new SystemCountry(dr));
        }
    }
}
