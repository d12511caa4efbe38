/*
 * Bindable list of GlossarySearchSegment objects, built either empty or with one segment per
 * DataTable row, each made by the segment's DataRow constructor.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class GlossarySearchSegmentCollection : BindingList<GlossarySearchSegment>
    {
        public GlossarySearchSegmentCollection()
            : base()
        {
        }

        public GlossarySearchSegmentCollection(DataTable dtSegments)
            : this()
        {
            LoadDataTable(dtSegments);
        }

        /// <summary>
        /// Appends without clearing, so a second call adds every row again. Because the constructor
        /// calls it, an override runs before any subclass constructor body.
        /// </summary>
        public virtual void LoadDataTable(DataTable dtSegments)
        {
            foreach (DataRow dr in dtSegments.Rows)
            {
                this.Add(new GlossarySearchSegment(dr));
            }
        }
    }
}
