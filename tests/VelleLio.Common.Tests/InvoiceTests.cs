/*
 * Covers invoices, invoice specifications and project report rows built from tables. The shared
 * Invoices table holds three rows whose POS column lists purchase order ids separated by a comma.
 * Their IGRPID, TVALUE and RVALUE columns vary, so the tests can check how order ids, item flags
 * and the lock state are read.
 */
using System;
using System.Linq;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class InvoiceTests
    {
        static System.Data.DataTable Invoices()
        {
            var table = Table("INVID", 1L, "PID", 9L, "INVDATE", DateTime.Now, "PROJECTNAME", "Web", "INVVALUE", 50f, "INVCURRENCY", 1L, "CURRSHORT", "EUR", "UID", 2L,
                "USERLNAME", "Novak", "USERFNAME", "Ana", "USERCLIENTNAME", "Acme", "MNGRID", 3L, "MNGRLNAME", "Kos", "MNGRFNAME", "Eva", "MNGRCLIENTNAME", "Beta",
                "IGRPID", typeof(long), "COMMENT", "", "TWORDCNT", 100, "TWORDPRICE", 0.5f, "TVALUE", 50f, "ROWRDCNT", typeof(int), "RWORDPRICE", typeof(float),
                "RVALUE", typeof(float), "POS", "11, 12");
            // Row 2 has a negative specification id and no translation value but does have a
            // proofreading value. Its POS has an empty first entry.
            Add(table, "INVID", 2L, "IGRPID", -4L, "TVALUE", typeof(float), "RVALUE", 10f, "POS", ",12");
            // Row 3 has a positive specification id and a POS with a single entry.
            Add(table, "INVID", 3L, "IGRPID", 4L, "POS", "11");
            return table;
        }

        [Fact]
        public void InvoiceDetailsNameTheirOrdersAndItems()
        {
            var rows = Invoices();
            var project = new Project { SourceLanguage = 39, TargetLanguage = 53 };
            var issuer = new User();
            var details = new InvoiceDetails(rows.Rows[0], issuer, new User(), project);

            // POS "11, 12" gives translation order 11 and proofreading order 12; the space after
            // the comma does not stop 12 from being read.
            Assert.Equal(11L, details.TranslationPurchaseOrderId);
            Assert.Equal(12L, details.ProofreadingPurchaseOrderId);
            // A TVALUE with no RVALUE means the invoice has a translation item only.
            Assert.True(details.HasTranslationItem);
            Assert.False(details.HasProofreadingItem);
            // TWORDPRICE 0.5f is exact in binary, so it reads back as 0.5m.
            Assert.Equal(0.5m, details.TranslationRate);
            // TargetLanguage comes from the project passed in, and Issuer is that same User
            // instance.
            Assert.Equal(53L, details.TargetLanguage);
            Assert.Same(issuer, details.Issuer);

            var second = new InvoiceDetails(rows.Rows[1]);
            // The empty first entry of ",12" gives no translation order, while 12 is still read as
            // the proofreading order.
            Assert.Null(second.TranslationPurchaseOrderId);
            Assert.Equal(12L, second.ProofreadingPurchaseOrderId);
            Assert.False(second.HasTranslationItem);
            Assert.True(second.HasProofreadingItem);
            // A POS of "11" with no comma yields no translation order id.
            Assert.Null(new InvoiceDetails(rows.Rows[2]).TranslationPurchaseOrderId);
        }

        [Fact]
        public void OnlyANegativeSpecificationLocksAnInvoice()
        {
            var invoices = new InvoiceCollection(Invoices());

            // Only row 2, whose IGRPID is -4, is locked; a null or a positive id leaves the
            // invoice open.
            Assert.Equal(new[] { false, true, false }, invoices.Select(i => i.IsLocked).ToArray());
            // IssuerName joins the last name and then the first name, separated by a space.
            Assert.Equal("Novak Ana", invoices[0].IssuerName);
            Assert.Equal(50.0, invoices[0].Amount);
            // An InvoiceCollection can also be built from any sequence of invoices.
            Assert.Equal(2, new InvoiceCollection(invoices.Take(2)).Count);
        }

        [Fact]
        public void InvoiceSpecificationDetailsKeepTheirIssuerAndRecipient()
        {
            var local = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Local);
            var row = Row("IGRPID", 1L, "IGRPCREATED", local, "IGRPDATEFROM", local, "IGRPDATETO", local, "IGRPRECEIVER", 2L, "RECEIVERLNAME", "", "RECEIVERFNAME", "",
                "IGRPRECEIVED", local, "IGRPPAYER", typeof(long), "PAYERLNAME", "", "PAYERFNAME", "", "IGRPPAID", typeof(DateTime), "IGRPCOMMENT", "", "VALUE", 1f, "CURRSHORT", "EUR");
            var invoices = new InvoiceCollection(Invoices());
            var receiver = new Company { Name = "Acme" };
            var specification = new InvoiceSpecificationDetails(row, invoices, new User(), receiver);

            // The row has a receiver and a received time but no payer, so the details are
            // Accepted.
            Assert.Equal(InvoiceSpecificationStates.Accepted, specification.State);
            Assert.Same(receiver, specification.Reciever);
            Assert.Same(invoices, specification.Invoices);
            // Details built from the row alone have no issuer.
            Assert.Null(new InvoiceSpecificationDetails(row).Issuer);
        }

        [Fact]
        public void ProjectReportRowsReadTheirClientAndState()
        {
            var table = Table("PID", 1L, "PNAME", "Web", "LSRC", "en", "LTRG", "de", "PSTART", DateTime.Now, "PEND", DateTime.Now, "ULNAME", "Novak", "UFNAME", "Ana",
                "POS", 10f, "INVOICE", 8f, "TOTALCOST", 10f, "PROFIT", 5f, "PROFITPRCNT", 50f, "OFFER", 15f, "CURRSHORT", "EUR", "MYCLNAME", "Mine", "CLIENTNAME", "Theirs",
                "MYCLID", 7L, "CLIENTID", typeof(long), "PSTATE", 3L);
            // The second row has no own client, a system client id of 8 and a state of 5.
            Add(table, "MYCLNAME", typeof(string), "MYCLID", typeof(long), "CLIENTID", 8L, "PSTATE", 5L);
            var items = new ProjectReportItemCollection(table);

            // When MYCLNAME is present, the row's client is the own client and its id becomes
            // DirectClientId. PSTATE 3 reads as Completed.
            Assert.Equal("Mine", items[0].ClientName);
            Assert.Equal(7L, items[0].DirectClientId);
            Assert.Equal(ProjectStates.Completed, items[0].ProjectState);
            Assert.Equal("en - de", items[0].Languages);
            // When MYCLNAME is null, the client name and SystemClientId come from CLIENTNAME and
            // CLIENTID. State 5 reads as Undefined.
            Assert.Equal("Theirs", items[1].ClientName);
            Assert.Equal(8L, items[1].SystemClientId);
            Assert.Equal(ProjectStates.Undefined, items[1].ProjectState);
        }
    }
}
