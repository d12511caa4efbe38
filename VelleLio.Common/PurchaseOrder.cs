/*
 * Holds one purchase order for a project worker, filled either by hand through its properties or
 * from a database row by LoadDataRow, and owns a list of PurchaseOrderItem entries. The order's Id
 * is pushed into the items: AddItem stamps a new item with the current Id, and setting Id later
 * re-stamps every item held. Items added before the Id is known therefore become consistent once
 * it is set. Dates are kept in UTC fields, and local-time properties convert on each read and
 * write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class PurchaseOrder
    {
        #region members
        /// <summary>
        /// -1 marks an order not yet loaded; items added while it holds this value get OrderId -1
        /// until Id is assigned.
        /// </summary>
        private long _id = -1;
        private BindingList<PurchaseOrderItem> items;
        private long projectId;
        private string projectName;
        private ProjectStates projectState;
        private long workerId;
        private string workerName;
        private WorkStates workState;
        private DateTime dateUtc;
        private int words;
        private double rate;
        private double amount;
        private long currencyId;
        private string currencyShort;
        private DateTime confirmationDateUtc;
        private ProjectWorkTasks task;
        private bool cancelled;
        #endregion
        #region properties

        /// <summary>
        /// Private wrapper over the items field, used by the constructor, the Id setter, Items and
        /// AddItem.
        /// </summary>
        private BindingList<PurchaseOrderItem> _items {
            get { return this.items; }
            set { this.items = value; }
        }

        public long Id
        {
            get { return this._id; }
            // Setting Id to 42 on an order holding three items sets each item's OrderId to 42, so
            // no item keeps a stale order id.
            set
            {
                this._id = value;
                // Every constructor creates the item list; a null list is still tolerated.
                if (this._items != null)
                {
                    foreach (PurchaseOrderItem item in _items)
                        item.OrderId = this._id;
                }
            }
        }

        public long ProjectId
        {
            get { return this.projectId; }
            set { this.projectId = value; }
        }

        public string ProjectName
        {
            get { return this.projectName; }
            set { this.projectName = value; }
        }

        public ProjectStates ProjectState
        {
            get { return this.projectState; }
            set { this.projectState = value; }
        }

        public long WorkerId
        {
            get { return this.workerId; }
            set { this.workerId = value; }
        }

        public string WorkerName
        {
            get { return this.workerName; }
            set { this.workerName = value; }
        }

        public WorkStates WorkState
        {
            get { return this.workState; }
            set { this.workState = value; }
        }

        /// <summary>
        /// Local view of dateUtc using the machine's current time zone: with a local offset of +2
        /// hours, assigning 10:00 stores 08:00 UTC, and reading returns 10:00 again.
        /// </summary>
        public DateTime Date
        {
            get { return TimeZone.CurrentTimeZone.ToLocalTime(this.dateUtc); }
            set { this.dateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        }

        public DateTime DateUtc
        {
            get { return this.dateUtc; }
            set { this.dateUtc = value; }
        }

        public int Words
        {
            get { return this.words; }
            set { this.words = value; }
        }

        public double Rate
        {
            get { return this.rate; }
            set { this.rate = value; }
        }

        public double Amount
        {
            get { return this.amount; }
            set { this.amount = value; }
        }

        public long CurrencyId
        {
            get { return this.currencyId; }
            set { this.currencyId = value; }
        }

        public string CurrencyShort
        {
            get { return this.currencyShort; }
            set { this.currencyShort = value; }
        }

        /// <summary>
        /// Same local/UTC conversion as Date, applied to confirmationDateUtc.
        /// </summary>
        public DateTime ConfirmationDate
        {
            get { return TimeZone.CurrentTimeZone.ToLocalTime(this.confirmationDateUtc); }
            set { this.confirmationDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        }

        public DateTime ConfirmationDateUtc
        {
            get { return this.confirmationDateUtc; }
            set { this.confirmationDateUtc = value; }
        } 

        public ProjectWorkTasks Task {
            get { return this.task; }
            set { this.task = value; }
        }

        public bool Cancelled {
            get { return this.cancelled; }
            set { this.cancelled = value; }
        }

        /// <summary>
        /// Enumerable view of the items for reading; adding goes through AddItem so that each
        /// item's OrderId matches Id.
        /// </summary>
        public IEnumerable<PurchaseOrderItem> Items
        {
            get { return this._items.AsEnumerable<PurchaseOrderItem>(); }
        }
        #endregion

        #region constructors
        public PurchaseOrder()
        {
            this._items = new BindingList<PurchaseOrderItem>();
        }
        /// <summary>
        /// Chains to the parameterless constructor first so the item list exists before LoadDataRow
        /// sets Id, whose setter walks the items.
        /// </summary>
        public PurchaseOrder(DataRow drPurchaseOrder, long projectId, string projectName)
            : this()
        {
            this.LoadDataRow(drPurchaseOrder, projectId, projectName);
        }
        #endregion

        #region public functions
        /// <summary>
        /// Copies one order row into the properties, with project id and name taken from the caller
        /// rather than the row. Each cast unboxes, so every column must hold exactly the cast type
        /// (a Single in OVALUE and OWORDPRICE, an Int64 in OID, UID, OCURRENCY, OSERVICE and
        /// OSTATE, an Int32 in OWORDCNT and CANCELED). Any other type, or a DBNull, throws
        /// InvalidCastException.
        /// </summary>
        public void LoadDataRow(DataRow dr, long projectId, string projectName)
        {
            this.Amount = (float)dr["OVALUE"];
            this.CurrencyId = (long)dr["OCURRENCY"];
            this.CurrencyShort = (string)dr["CURRSHORT"];
            this.Date = (DateTime)dr["ODATE"];
            this.Id = (long)dr["OID"];
            this.ProjectId = projectId;
            this.ProjectName = projectName;
            this.Rate = (float)dr["OWORDPRICE"];
            this.Words = (int)dr["OWORDCNT"];
            this.WorkerId = (long)dr["UID"];
            // Last name first, joined by one space; a DBNull part becomes an empty string here
            // instead of throwing.
            this.WorkerName = dr["USERLNAME"] + " " + dr["USERFNAME"];
            // Placeholder only; the switch below covers every OSTATE value and replaces it.
            this.WorkState = WorkStates.Undefined;
            // Any non-zero CANCELED value counts as cancelled.
            this.Cancelled = ((int)dr["CANCELED"] != 0);
            // Service code 1 is proofreading; every other code is translation, as in
            // PurchaseOrderDetails.
            this.Task = ((long)dr["OSERVICE"] == 1L) ? ProjectWorkTasks.Proofreading : ProjectWorkTasks.Translation;
            
            // OSTATE 0 maps to Waiting, 1 to Confirmed, 2 to Rejected and anything else to
            // Undefined. Only the Confirmed case reads OCONFIRMED; the others assign
            // DateTime.MinValue through the same local-to-UTC conversion as any other date.
            switch ((long)dr["OSTATE"])
            {
                case 1L:
                    this.WorkState = WorkStates.Confirmed;
                    this.ConfirmationDate = (DateTime)dr["OCONFIRMED"];
                    break;
                case 2L:
                    this.WorkState = WorkStates.Rejected;
                    this.ConfirmationDate = DateTime.MinValue;
                    break;
                case 0L:
                    this.WorkState = WorkStates.Waiting;
                    this.ConfirmationDate = DateTime.MinValue;
                    break;
                default:
                    this.WorkState = WorkStates.Undefined;
                    this.ConfirmationDate = DateTime.MinValue;
                    break;
            }
        }

        /// <summary>
        /// Stamps the item with the current Id before storing it, so a null item throws at that
        /// assignment. The list does not check for duplicates, so the same item can be added twice.
        /// </summary>
        public void AddItem(PurchaseOrderItem item)
        {
            item.OrderId = this.Id;
            this._items.Add(item);
        }
        public override string ToString()
        {
            // Shows the project and worker ids rather than their names, along with the task and
            // amount.
            return String.Format("Project: {0}, Worker: {1}, Task: {2}, Amount {3}", ProjectId, WorkerId, Task, Amount);
        }
        #endregion
    }
}
