/*
 * Bindable list of InvoiceSpecification objects that can start empty, be filled with one item per
 * DataTable row in row order, or take the items of any sequence in its order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class InvoiceSpecificationCollection : BindingList<InvoiceSpecification>
    {
        public InvoiceSpecificationCollection()
            : base()
        {
        }

        /// <summary>
        /// An empty table gives an empty list, and a null table throws when its Rows are read.
        /// </summary>
        public InvoiceSpecificationCollection(DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                this.Add(new InvoiceSpecification(dr));
            }
        }

        public InvoiceSpecificationCollection(IEnumerable<InvoiceSpecification> specifications)
        {
            this.Clear();
            foreach (InvoiceSpecification spec in specifications)
            {
                this.Add(spec);
            }
        }
    }
}
