/*
 * Holds domains as a bindable list built with one SystemDomain per DataTable row.
 */
using System;
using System.Data;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class SystemDomainCollection : BindingList<SystemDomain>
    {
        public SystemDomainCollection()
        {
        }

        public SystemDomainCollection( DataTable dtDomains )
        {
            LoadDataTable( dtDomains );
        }

        /// <summary>
        /// Loads data into collection, from database
        /// </summary>
        /// <param name="dtDomains"></param>
        public void LoadDataTable( DataTable dtDomains )
        {
            // Clearing first means each load replaces the earlier content rather than adding to
            // it.
            Clear( );
            foreach( DataRow dr in dtDomains.Rows )
                Add( new SystemDomain( dr ) );
        }
    }
}
