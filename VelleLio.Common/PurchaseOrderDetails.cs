/*
 * Builds a purchase order with its source and target languages and its line items from database
 * rows. The constructor sets the id and languages, then LoadDataRow fills the header fields and
 * the work state. LoadItems should run after that, because each item copies the order's Id and
 * reads package columns only when the Task set by LoadDataRow is translation. Issuer and
 * Contractor are held here but set by callers.
 */
using System;
using System.Data;


namespace VelleLio.Common
{
    [Serializable]
    public class PurchaseOrderDetails : PurchaseOrder
    {
        private User issuer;
        private User  contractor;
        private long sourceLanguage;
        private long targetLanguage;

        public User Issuer
        {
            get { return issuer; }
            set { issuer = value; }
        }

        public User Contractor
        {
            get { return contractor; }
            set { contractor = value; }
        }

        public long SourceLanguage
        {
            get { return sourceLanguage; }
            set { sourceLanguage = value; }
        }

        public long TargetLanguage
        {
            get { return targetLanguage; }
            set { targetLanguage = value; }
        }


        public PurchaseOrderDetails()
        { 
        }

        public PurchaseOrderDetails(long purchaseOrderId,long sourceLanguage, long targetLanguage, DataRow drPurchaseOrder)
            : this()
        {
            Id = purchaseOrderId;
            SourceLanguage = sourceLanguage;
            TargetLanguage = targetLanguage;
            LoadDataRow(drPurchaseOrder);
        }
        public void LoadDataRow(DataRow drPurchaseOrder)
        {
            // These casts unbox, so each column must hold exactly the stated type (float,
            // DateTime, long or int); a double value or DBNull in any of them throws
            // InvalidCastException.
            Amount = (float)drPurchaseOrder["OVALUE"];
            Date = (DateTime)drPurchaseOrder["ODATE"];
            CurrencyId = (long)drPurchaseOrder["OCURRENCY"];
            CurrencyShort = drPurchaseOrder["CURRSHORT"].ToString();
            ProjectId = (long)drPurchaseOrder["PID"];
            ProjectName = drPurchaseOrder["PROJECTNAME"].ToString();
            Rate = (float)drPurchaseOrder["OWORDPRICE"];
            // An OSERVICE of 1 gives Proofreading, and any other value, such as 0 or 5, gives
            // Translation.
            Task =(long)drPurchaseOrder["OSERVICE"] == 1L ? ProjectWorkTasks.Proofreading : ProjectWorkTasks.Translation;
            Words = (int)drPurchaseOrder["OWORDCNT"];
            WorkerId = (long)drPurchaseOrder["UID"];
            Cancelled = (int)drPurchaseOrder["CANCELED"] != 0;
          
            // OSTATE values 0, 1 and 2 give Waiting, Confirmed and Rejected, and any other value
            // gives Undefined. Only Confirmed reads OCONFIRMED; every other state sets
            // ConfirmationDate to DateTime.MinValue to mean no date.
            switch ((long)drPurchaseOrder["OSTATE"])
            {
                case 0:
                    WorkState = WorkStates.Waiting;
                    ConfirmationDate = DateTime.MinValue;
                    break;
                case 1:
                    WorkState = WorkStates.Confirmed;
                    ConfirmationDate = (DateTime)drPurchaseOrder["OCONFIRMED"];
                    break;
                case 2:
                    WorkState = WorkStates.Rejected;
                    ConfirmationDate = DateTime.MinValue;
                    break;
                default:
                    WorkState = WorkStates.Undefined;
                    ConfirmationDate = DateTime.MinValue;
                    break;
            }    
        }

        public void LoadItems(DataTable dtItems)
        {
            // Items are appended in row order, and calling this twice adds the rows again.
            foreach (DataRow dr in dtItems.Rows)
            {
                PurchaseOrderItem item = new PurchaseOrderItem();
                this.AddItem(item);
                item.Description = dr["OIDESCRIPTION"].ToString();
                item.Discount = (int)dr["OIDISCOUNT"];
                item.EndDate = (DateTime)dr["OIENDDATE"];
                item.Id = (long)dr["OITEM"];
                item.OrderId = Id;
                item.Position = (int)dr["OIPOSITION"];
                item.StartDate = (DateTime)dr["OISTARTDATE"];
                item.Words = (int)dr["OIWORDCNT"];

                // Package columns are read only for translation orders, so a proofreading row
                // never touches OIPACKAGE or OIPACKAGENO and its items get a null PackageId and
                // PackageNumber 0.
                if (Task == ProjectWorkTasks.Translation)
                {
                    item.PackageId =(long)dr["OIPACKAGE"];
                    item.PackageNumber = (int)dr["OIPACKAGENO"];
                }
                else
                {
                    item.PackageId = null;
                    item.PackageNumber = 0;
                }
            }
        }
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
