/*
 * A serializable, bindable list of purchase orders, built either empty or from a data table, with
 * one order per row for the given project.
 */
using System;
using System.ComponentModel;
using System.Data;


namespace VelleLio.Common
{
    [Serializable]
    public class PurchaseOrderCollection:BindingList<PurchaseOrder>
    {
        
        public PurchaseOrderCollection()
        {
        } 

        public PurchaseOrderCollection(DataTable dtPurchaseOrders,long projectId, string projectName):this()
        {
            // Orders keep the table's row order, and a table with no rows leaves the collection
            // empty.
            foreach (DataRow dr in dtPurchaseOrders.Rows)
            {
                this.Add(new PurchaseOrder(dr,projectId,projectName));
            }
        }

    }
}
