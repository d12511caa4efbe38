/*
 * Turns invoice data rows into objects. InvoiceCollection fills a bindable list of Invoice
 * objects, either from each row of a DataTable or from an existing sequence. InvoiceDetails
 * extends Invoice with an issuer, a recipient, a language pair and optional translation and
 * proofreading line items with their purchase order ids. Its LoadDataRow override runs the base
 * load first and then maps each nullable column, turning DBNull into null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class InvoiceCollection : BindingList<Invoice>
    {
        public InvoiceCollection()
        { }

        /// <summary>
        /// Each row becomes one Invoice through Invoice's DataRow constructor, in the table's row
        /// order; a table with no rows gives an empty collection.
        /// </summary>
        public InvoiceCollection(DataTable dtInvoices)
            : this()
        {
            foreach (DataRow dr in dtInvoices.Rows)
                this.Add(new Invoice(dr));
        }

        /// <summary>
        /// Does not chain to the parameterless constructor; Clear runs on a list that is still
        /// empty.
        /// </summary>
        public InvoiceCollection(IEnumerable<Invoice> invoices)
        {
            this.Clear();
            foreach (Invoice i in invoices)
                this.Add(i);
        }
    }

    [Serializable]
    public class InvoiceDetails : Invoice
    {
        /// <summary>
        /// LoadDataRow never sets Issuer, Recipient or the two languages; only the four-argument
        /// constructor or the property setters fill them.
        /// </summary>
        private User _Issuer;
        private User _Recipient;
        private long _SourceLanguage;
        private long _TargetLanguage;

        /// <summary>
        /// Both ids stay null unless the POS column is non-null and splits into exactly two parts.
        /// </summary>
        private long? _TranslationPurchaseOrderId;
        private long? _ProofreadingPurchaseOrderId;

        /// <summary>
        /// Words, rate and total are each loaded on their own, so any mix of set and null values
        /// can occur for one item.
        /// </summary>
        private int? _TranslationWords;
        private decimal? _TranslationRate;
        private decimal? _TranslationTotal;

        private int? _ProofreadingWords;
        private decimal? _ProofreadingRate;
        private decimal? _ProofreadingTotal;

        public User Issuer
        {
            get { return this._Issuer; }
            set { this._Issuer = value; }
        }

        public User Recipient
        {
            get { return this._Recipient; }
            set { this._Recipient = value; }
        }

        public long SourceLanguage
        {
            get { return this._SourceLanguage; }
            set { this._SourceLanguage = value; }
        }

        public long TargetLanguage
        {
            get { return this._TargetLanguage; }
            set { this._TargetLanguage = value; }
        }

        public long? TranslationPurchaseOrderId
        {
            get { return this._TranslationPurchaseOrderId; }
            set { this._TranslationPurchaseOrderId = value; }
        }

        public long? ProofreadingPurchaseOrderId
        {
            get { return this._ProofreadingPurchaseOrderId; }
            set { this._ProofreadingPurchaseOrderId = value; }
        }

        public int? TranslationWords
        {
            get { return this._TranslationWords; }
            set { this._TranslationWords = value; }
        }

        public decimal? TranslationRate
        {
            get { return this._TranslationRate; }
            set { this._TranslationRate = value; }
        }

        public decimal? TranslationTotal
        {
            get { return this._TranslationTotal; }
            set { this._TranslationTotal = value; }
        }

        public int? ProofreadingWords
        {
            get { return this._ProofreadingWords; }
            set { this._ProofreadingWords = value; }
        }

        public decimal? ProofreadingRate
        {
            get { return this._ProofreadingRate; }
            set { this._ProofreadingRate = value; }
        }

        public decimal? ProofreadingTotal
        {
            get { return this._ProofreadingTotal; }
            set { this._ProofreadingTotal = value; }
        }

        /// <summary>
        /// An item exists only when its total is set; words and rate alone do not count.
        /// </summary>
        public bool HasTranslationItem
        {
            get { return this.TranslationTotal.HasValue; }
        }

        /// <summary>
        /// Same rule as the translation item: only ProofreadingTotal decides.
        /// </summary>
        public bool HasProofreadingItem
        {
            get { return this.ProofreadingTotal.HasValue; }
        }

        public InvoiceDetails()
            : base()
        { }

        /// <summary>
        /// Only the row's columns are loaded here, so Issuer and Recipient stay null and both
        /// languages stay 0 until they are assigned.
        /// </summary>
        public InvoiceDetails(DataRow drInvoiceDetails)
            : this()
        {
            this.LoadDataRow(drInvoiceDetails);
        }

        /// <summary>
        /// Languages come from the project, not from the row; project must not be null.
        /// </summary>
        public InvoiceDetails(DataRow drInvoiceDetails, User issuer, User recipient, Project project)
            : this()
        {
            this.LoadDataRow(drInvoiceDetails);
            //
            this.Issuer = issuer;
            this.Recipient = recipient;
            // Set after LoadDataRow so these values are not overwritten by the row load.
            this.SourceLanguage = project.SourceLanguage;
            this.TargetLanguage = project.TargetLanguage;
        }

        public override void LoadDataRow(DataRow drInvoiceDetails)
        {
            // Every column read below must exist in the row, or the DataRow indexer throws
            // ArgumentException.
            base.LoadDataRow(drInvoiceDetails);
            //
            this.TranslationWords = (!DBNull.Value.Equals(drInvoiceDetails["TWORDCNT"])) ? (int)drInvoiceDetails["TWORDCNT"] : (int?)null;
            // The column is read as a float and widened to decimal, so its value carries float
            // precision.
            this.TranslationRate = (!DBNull.Value.Equals(drInvoiceDetails["TWORDPRICE"])) ? (decimal)(float)drInvoiceDetails["TWORDPRICE"] : (decimal?)null;
            // The (float) unboxing needs a Single in the column; a double or decimal value throws
            // InvalidCastException before the widening to decimal.
            this.TranslationTotal = (!DBNull.Value.Equals(drInvoiceDetails["TVALUE"])) ? (decimal)(float)drInvoiceDetails["TVALUE"] : (decimal?)null;
            //
            this.ProofreadingWords = (!DBNull.Value.Equals(drInvoiceDetails["ROWRDCNT"])) ? (int)drInvoiceDetails["ROWRDCNT"] : (int?)null;
            this.ProofreadingRate = (!DBNull.Value.Equals(drInvoiceDetails["RWORDPRICE"])) ? (decimal)(float)drInvoiceDetails["RWORDPRICE"] : (decimal?)null;
            this.ProofreadingTotal = (!DBNull.Value.Equals(drInvoiceDetails["RVALUE"])) ? (decimal)(float)drInvoiceDetails["RVALUE"] : (decimal?)null;
            //
            if (!DBNull.Value.Equals(drInvoiceDetails["POS"]))
            {
                // POS holds two ids, translation first, then proofreading, split on a comma with
                // or without a following space. Any other count of parts leaves both ids unset; an
                // empty part leaves that id null.
                string[] poIds = drInvoiceDetails["POS"].ToString().Split(new string[] { ", ", "," }, StringSplitOptions.None);
                // Worked cases: "12, 34" sets 12 and 34; ",34" sets only the proofreading id to
                // 34; "12" or "12,34,56" sets neither.
                if (poIds.Length == 2)
                {
                    if (!String.IsNullOrEmpty(poIds[0]))
                        TranslationPurchaseOrderId = Int64.Parse(poIds[0]);
                    // Int64.Parse throws FormatException on a non-numeric part; by then the
                    // translation id may already have been assigned.
                    if (!String.IsNullOrEmpty(poIds[1]))
                        ProofreadingPurchaseOrderId = Int64.Parse(poIds[1]);
                }
            }
        }
    }
}
