/*
 * Extends an InvoiceSpecification with the issuing User, the receiving Company and an
 * InvoiceCollection. The base class reads the specification's own fields from a DataRow. These
 * three related objects are not read from that row, so they must be supplied separately, through
 * the full constructor or the setters.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    [Serializable]
    public class InvoiceSpecificationDetails : InvoiceSpecification
    {
        private User iIssuer;
        public User Issuer {
            get { return iIssuer; }
            set { iIssuer= value; }
        }
        private Company iReciever;
        public Company Reciever {
            get { return iReciever; }
            set { iReciever= value; }
        }
        private InvoiceCollection iInvoices;
        public InvoiceCollection Invoices {
            get { return iInvoices; }
            set { iInvoices= value; }
        }
    
        public InvoiceSpecificationDetails()
            : base()
        {
        }

        /// <summary>
        /// Issuer, Reciever and Invoices stay null here until they are set.
        /// </summary>
        public InvoiceSpecificationDetails(DataRow drInvoiceSpecification)
            : base(drInvoiceSpecification)
        {
        }

        public InvoiceSpecificationDetails(DataRow drInvoiceSpecification, InvoiceCollection invoices, User issuer, Company receiver)
            : base(drInvoiceSpecification)
        {
            this.Invoices = invoices;
            this.Issuer = issuer;
            this.Reciever = receiver;
        }
    }
}
