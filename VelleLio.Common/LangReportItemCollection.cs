/*
 * Bindable list of LangReportItem objects, built either empty or with one item per DataTable row
 * in row order. A row that fails to parse aborts the whole construction.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class LangReportItemCollection : BindingList<LangReportItem>
    {
        public LangReportItemCollection()
            : base()
        {
        }

        public LangReportItemCollection(DataTable dtItems)
            :this()
        {
            foreach (DataRow drItem in dtItems.Rows)
            {
                this.Add(new LangReportItem(drItem));
            }
        }
    }
}
