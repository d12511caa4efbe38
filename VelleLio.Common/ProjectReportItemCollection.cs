using System.Data;

namespace VelleLio.Common
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// A collection of project report items, with addition of a new item by loading a 
    /// project data row.
    /// </summary>
    /// 
    [Serializable]
    public class ProjectReportItemCollection : BindingList<ProjectReportItem>
    {
        #region Constructors

        public ProjectReportItemCollection() : base()
        {
        }

        public ProjectReportItemCollection(DataTable dtItems)
            : this()
        {
            // One item is added per row, in table order. An empty table gives an empty list. A row
            // that fails conversion throws and stops the load.
            foreach (DataRow drItem in dtItems.Rows)
            {
                Add(new ProjectReportItem(drItem));
            }
        }

        #endregion
    }
}
