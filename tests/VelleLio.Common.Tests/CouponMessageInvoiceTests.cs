/*
 * Checks how coupons, messages and invoice specifications read table rows. It covers which coupon
 * GetAvailable picks, how nullable timestamps appear in both UTC and local form, and how a
 * specification's state follows from which receiver and payer columns are filled. A typeof(T)
 * value in the Table and Add calls stands for a null of that type, as the Null assertions show.
 * Every timestamp is a Local DateTime, so each UTC property is expected to equal its
 * ToUniversalTime value.
 */
using System;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class CouponMessageInvoiceTests
    {
        [Fact]
        public void TheOldestActivatedUnusedCouponOfATypeIsAvailable()
        {
            var local = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Local);
            var coupons = Table("COUPID", 1L, "COUPTYPE", 1L, "COUPCLIENT", 2L, "COUPCREATED", local, "COUPACTIVATED", local, "COUPUSED", local,
                                "COUPUSER", 3L, "USERLNAME", "Novak", "USERFNAME", "Ana");
            Add(coupons, "COUPID", 2L, "COUPUSED", typeof(DateTime), "COUPCREATED", local.AddDays(2));
            Add(coupons, "COUPID", 3L, "COUPCREATED", local.AddDays(1));
            Add(coupons, "COUPID", 4L, "COUPACTIVATED", typeof(DateTime), "COUPUSED", typeof(DateTime), "COUPCREATED", local.AddDays(-1));
            Add(coupons, "COUPID", 5L, "COUPTYPE", 7L, "COUPUSED", typeof(DateTime));

            var collection = new CouponCollection(coupons);
            // Coupon 4 is the oldest but was never activated, and coupon 3 is older than coupon 2
            // yet is not picked, so coupon 2 is the oldest activated coupon with no used time.
            Assert.Equal(2L, collection.GetAvailable(CouponType.WordsForFree).Id);
            // Coupon 5, whose type column holds 7, is the one returned for CouponType.Undefined.
            Assert.Equal(5L, collection.GetAvailable(CouponType.Undefined).Id);
            // collection[3] is coupon 4: it is unused, but it has no activation time, so it is not
            // available.
            Assert.False(collection[3].IsAvailable);

            // Activated is the local view of the stored UTC value. A null used time gives null in
            // both forms.
            Assert.Equal(local.ToUniversalTime(), collection[0].ActivatedUtc);
            Assert.Equal(local, collection[0].Activated);
            Assert.Null(collection[1].UsedUtc);
            Assert.Null(collection[1].Used);

            // Loading the same five rows again still leaves five items, so LoadDataTable replaces
            // the entries rather than appending to them.
            collection.LoadDataTable(coupons);
            Assert.Equal(5, collection.Count);
        }

        [Fact]
        public void MessagesKeepTheirReceivedTimeInUtc()
        {
            var local = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Local);
            // A MAGATTCNT of 2 makes HasAttachments true. The second row sets that column to 0 and
            // has no received time.
            var rows = Table("MSGID", 1L, "MSGSTITLE", "Hello", "MSGSENDERID", 2L, "MSGSENDER", "Ana", "MSGTIMESTAMP", local, "MSGRECIEVED", local, "MAGATTCNT", 2);
            Add(rows, "MSGRECIEVED", typeof(DateTime), "MAGATTCNT", 0);

            var received = new Message(rows.Rows[0]);
            Assert.Equal(local.ToUniversalTime(), received.ReceivedTimeUtc);
            Assert.Equal(local, received.ReceivedTime);
            Assert.True(received.HasAttachments);

            // MessageDetails built from a Message keeps the null received time and prints as id,
            // dash and title. It starts with no attachments, and so does the parameterless
            // constructor.
            var details = new MessageDetails(new Message(rows.Rows[1]));
            Assert.Null(details.ReceivedTimeUtc);
            Assert.Null(details.ReceivedTime);
            Assert.Equal("1 - Hello", details.ToString());
            Assert.Empty(details.Attachments);
            Assert.Empty(new MessageDetails().Attachments);
        }

        [Fact]
        public void InvoiceSpecificationsDeriveTheirStateFromAcceptorAndPayer()
        {
            var local = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Local);
            // The first row has no receiver, received time, payer or paid time, so its state is
            // Waiting. The added rows fill the receiver pair, and then the payer pair as well.
            var rows = Table("IGRPID", 1L, "IGRPCREATED", local, "IGRPDATEFROM", local, "IGRPDATETO", local, "IGRPRECEIVER", typeof(long), "RECEIVERLNAME", "", "RECEIVERFNAME", "",
                             "IGRPRECEIVED", typeof(DateTime), "IGRPPAYER", typeof(long), "PAYERLNAME", "", "PAYERFNAME", "", "IGRPPAID", typeof(DateTime), "IGRPCOMMENT", "", "VALUE", 12.5f, "CURRSHORT", "EUR");
            Add(rows, "IGRPRECEIVER", 2L, "IGRPRECEIVED", local);
            Add(rows, "IGRPRECEIVER", 2L, "IGRPRECEIVED", local, "IGRPPAYER", 3L, "IGRPPAID", local);

            var specifications = new InvoiceSpecificationCollection(rows);
            Assert.Equal(InvoiceSpecificationStates.Waiting, specifications[0].State);
            Assert.Null(specifications[0].AcceptedUtc);
            // A filled receiver and received time with no payer gives Accepted, and AcceptedUtc
            // comes from IGRPRECEIVED.
            Assert.Equal(InvoiceSpecificationStates.Accepted, specifications[1].State);
            Assert.Equal(local.ToUniversalTime(), specifications[1].AcceptedUtc);
            Assert.Equal(InvoiceSpecificationStates.Paid, specifications[2].State);
            // A filled payer and paid time gives Paid. VALUE 12.5f converts exactly to the double
            // 12.5, so plain equality holds for Amount.
            Assert.Equal(local, specifications[2].Payed);
            Assert.Equal(12.5, specifications[2].Amount);
        }
    }
}
