/*
 * A bindable list of offers, built one per table row.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class OfferCollection : BindingList<Offer>
    {
        public OfferCollection()
        {
        }

        public OfferCollection(long projectId, DataTable dt)
            : this()
        {
            LoadDataTable(projectId, dt);
        }

        public void LoadDataTable(long projectId, DataTable dt)
        {
            // Rows are appended in table order without clearing the list first, and every offer
            // gets the same projectId.
            foreach (DataRow dr in dt.Rows)
                Add(new Offer(projectId, dr));
        }
    }
}
