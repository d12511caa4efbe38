/*
 * Checks that purchase orders loaded from rows map service and state codes to tasks and work
 * states and convert their dates. It also checks that each item's OrderId follows the Id of its
 * order. The Orders rows differ only in id, service, state, confirmation and cancel flag.
 * PurchaseOrderDetails is built from single rows of the same table and then loads its item rows
 * separately.
 */
using System;
using System.Linq;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class PurchaseOrderTests
    {
        /// <summary>
        /// Local kind, so converting DateUtc to UTC actually shifts the value.
        /// </summary>
        static readonly DateTime Local = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Local);

        static System.Data.DataTable Orders()
        {
            var table = Table("OVALUE", 12.5f, "OCURRENCY", 1L, "CURRSHORT", "EUR", "ODATE", Local, "OID", 7L, "OWORDPRICE", 0.125f, "OWORDCNT", 100,
                              "UID", 3L, "USERLNAME", "Novak", "USERFNAME", "Ana", "CANCELED", 0, "OSERVICE", 1L, "OSTATE", 1L, "OCONFIRMED", Local,
                              "PID", 5L, "PROJECTNAME", "Web");
            Add(table, "OID", 8L, "OSERVICE", 2L, "OSTATE", 2L, "OCONFIRMED", typeof(DateTime), "CANCELED", 1);
            Add(table, "OID", 9L, "OSTATE", 0L, "OCONFIRMED", typeof(DateTime));
            Add(table, "OID", 10L, "OSTATE", 5L, "OCONFIRMED", typeof(DateTime));
            return table;
        }

        [Fact]
        public void OrdersLoadedFromRowsTakeItems()
        {
            // The project id 5 and name "Web" are passed to the collection, not read from each
            // row. ToString shows project 5.
            var orders = new PurchaseOrderCollection(Orders(), 5, "Web");
            PurchaseOrder order = orders[0];

            Assert.Equal(ProjectWorkTasks.Proofreading, order.Task);
            Assert.Equal(WorkStates.Confirmed, order.WorkState);
            Assert.Equal(Local, order.ConfirmationDate);
            // ConfirmationDate keeps the stored local time, while DateUtc converts ODATE to UTC.
            Assert.Equal(Local.ToUniversalTime(), order.DateUtc);
            Assert.Equal("Novak Ana", order.WorkerName);
            Assert.Equal("Project: 5, Worker: 3, Task: Proofreading, Amount 12.5", order.ToString());

            // AddItem stamps each item with the order's id, 7.
            order.AddItem(new PurchaseOrderItem());
            order.AddItem(new PurchaseOrderItem());
            Assert.All(order.Items, i => Assert.Equal(7L, i.OrderId));
            // Changing Id later re-stamps every item already added.
            order.Id = 70;
            Assert.All(order.Items, i => Assert.Equal(70L, i.OrderId));
        }

        [Fact]
        public void TheServiceAndStateCodesMapToTaskAndState()
        {
            var orders = new PurchaseOrderCollection(Orders(), 5, "Web");

            // OSERVICE 1 maps to Proofreading and 2 to Translation; rows that don't override it
            // inherit 1. OSTATE 1, 2 and 0 map to Confirmed, Rejected and Waiting, and the unknown
            // 5 maps to Undefined.
            Assert.Equal(new[] { ProjectWorkTasks.Proofreading, ProjectWorkTasks.Translation, ProjectWorkTasks.Proofreading, ProjectWorkTasks.Proofreading }, orders.Select(o => o.Task).ToArray());
            Assert.Equal(new[] { WorkStates.Confirmed, WorkStates.Rejected, WorkStates.Waiting, WorkStates.Undefined }, orders.Select(o => o.WorkState).ToArray());
            // A null OCONFIRMED reads as DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, orders[1].ConfirmationDateUtc);
            Assert.True(orders[1].Cancelled);
            Assert.Equal(new[] { 7L, 8L, 9L, 10L }, orders.Select(o => o.Id).ToArray());
        }

        [Fact]
        public void OrderDetailsLoadTheirItemsAndPackagesOfTranslations()
        {
            System.Data.DataTable rows = Orders();
            var items = Table("OIDESCRIPTION", "Package 1", "OIDISCOUNT", 10, "OIENDDATE", Local, "OITEM", 1L, "OIPOSITION", 1, "OISTARTDATE", Local,
                              "OIWORDCNT", 50, "OIPACKAGE", 4L, "OIPACKAGENO", 2);

            // Row 1 is the translation order, so LoadItems keeps OIPACKAGE and OIPACKAGENO on its
            // item.
            var translation = new PurchaseOrderDetails(8, 1, 2, rows.Rows[1]);
            translation.LoadItems(items);
            PurchaseOrderItem item = translation.Items.Single();
            Assert.Equal(ProjectWorkTasks.Translation, translation.Task);
            Assert.Equal(WorkStates.Rejected, translation.WorkState);
            Assert.Equal(8L, item.OrderId);
            Assert.Equal(4L, item.PackageId);
            Assert.Equal(2, item.PackageNumber);

            // The same item row loaded into the proofreading order gets no package id.
            var proofreading = new PurchaseOrderDetails(7, 1, 2, rows.Rows[0]);
            proofreading.LoadItems(items);
            Assert.Null(proofreading.Items.Single().PackageId);
            Assert.Equal("Web", proofreading.ProjectName);
        }
    }
}
