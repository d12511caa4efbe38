/*
 * Holds one job journal as a plain data record with no logic of its own: the issuer and the
 * issuing firm, the receiving firm, the invoicing period, the amount with its currency, the
 * grouped invoices, the state, and nullable processing details.
 */
using System;

namespace VelleLio.Common
{
    public class JobJournal
    {
        public long Id { get; set; }
        public long IssuerId { get; set; }
        public string IssuerName { get; set; }
        public long IssuerFirmId { get; set; }
        public string IssuerFirmName { get; set; }
        public long ReceiverFirmId { get; set; }
        public string ReceiverFirmname { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime InvoiceFromDate { get; set; }
        public DateTime InvoiceToDate { get; set; }
        public double Amount { get; set; }
        public long CurrencyId { get; set; }
        public string CurrencyShort { get; set; }
        public InvoiceCollection Invoices { get; set; }
        public JobJournalStates State { get; set; }
        public long? ProcessedById { get; set; }
        public string ProcessedByName { get; set; }
        public DateTime? ProcessedDate { get; set; }
    }
}
