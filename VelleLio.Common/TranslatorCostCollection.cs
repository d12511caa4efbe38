/*
 * Builds a bindable list of TranslatorCost entries from a DataTable, one entry per row in row
 * order; any row that fails its casts stops construction with an exception.
 */
using System.ComponentModel;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// Summary description for TranslatorCostCollection.
    /// </summary>
    [System.Serializable]
    public class TranslatorCostCollection : BindingList<TranslatorCost>
    {
        #region | Public Constructors

        public TranslatorCostCollection() { }

        public TranslatorCostCollection(DataTable dt)
            : this()
        {
            foreach (DataRow dr in dt.Rows)
            {
                // Each row goes through the TranslatorCost row constructor, so its column names
                // and types apply here.
                Add(new TranslatorCost(dr));
            }
        }
        #endregion
    }
}
