/*
 * Describes one line of a purchase order: a word range with its package, position, start and end
 * dates, discount and word count. OrderId is left for the owning PurchaseOrder to set, both when
 * the item is added and whenever the order's Id changes. Dates are kept in UTC fields, and the
 * StartDate and EndDate properties convert to and from the machine's local time on every access.
 */
using System;

namespace VelleLio.Common
{
    [Serializable]
    public class PurchaseOrderItem
    {
        #region members
        private long id;
        private long orderId;
        /// <summary>
        /// Null when the item belongs to no package; ToString then prints an empty value in its
        /// place.
        /// </summary>
        private long? packageId;
        private int packageNumber;
        private int position;
        private DateTime startDateUtc;
        private DateTime endDateUtc;
        private string description;
        private int discount;
        private int words;
        #endregion

        #region properties
        public long Id {
            get { return this.id; }
            set { this.id = value; }
        }
        public long OrderId
        {
            get { return this.orderId; }
            set { this.orderId = value; }
        }

        public Nullable<long> PackageId
        {
            get { return this.packageId; }
            set { this.packageId = value; }
        }

        public int PackageNumber
        {
            get { return this.packageNumber; }
            set { this.packageNumber = value; }
        }

        public int Position
        {
            get { return this.position; }
            set { this.position = value; }
        }

        /// <summary>
        /// Local view of startDateUtc: assigning a local time stores its UTC equivalent, while
        /// StartDateUtc reads and writes the field without conversion.
        /// </summary>
        public DateTime StartDate
        {
            get { return TimeZone.CurrentTimeZone.ToLocalTime(this.startDateUtc); }
            set { this.startDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        }

        public DateTime StartDateUtc
        {
            get { return this.startDateUtc; }
            set { this.startDateUtc = value; }
        }

        /// <summary>
        /// Same conversion as StartDate, applied to endDateUtc.
        /// </summary>
        public DateTime EndDate
        {
            get { return TimeZone.CurrentTimeZone.ToLocalTime(this.endDateUtc); }
            set { this.endDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        }

        public DateTime EndDateUtc
        {
            get { return this.endDateUtc; }
            set { this.endDateUtc = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public int Discount
        {
            get { return this.discount; }
            set { this.discount = value; }
        }

        public int Words
        {
            get { return this.words; }
            set { this.words = value; }
        }
        #endregion

        #region constructors
        public PurchaseOrderItem()
        {
        }
        #endregion

        /// <summary>
        /// Prints the local StartDate rather than the UTC field, so the printed start shifts with
        /// the machine's time zone.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Range: {0}, Package: {1}, Start: {2}, Words: {3}, Discount: {4}", Description, PackageId, StartDate, Words, Discount);
        }
    }
}
