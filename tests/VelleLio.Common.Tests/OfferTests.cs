/*
 * Checks offers: pricing from a project's analysis through ProjectDetails.CalculateOffer, change
 * tracking and deep copies, and reading offers and offer templates from rows. Offers() builds
 * three rows that differ in their client columns and in their check and send dates. Those columns
 * decide the client type, the approval and the read-only flag.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class OfferTests
    {
        static DataTable Offers()
        {
            var table = Table("OFFID", 1L, "OFFTMPLT", typeof(long), "OFFTMPLTNAME", "", "ISSUER", 2L, "ISSUERLNAME", "Novak", "ISSUERFNAME", "Ana", "ISSUEDATE", DateTime.Now,
                "VALIDDATE", DateTime.Now, "CONTACTPERSON", "", "PAYMENT", "", "CLIENT", typeof(long), "MYCLIENT", 7L, "CLIENTNAME", "Acme", "RECEIVERNAME", "", "RECEIVEREMAIL", "",
                "SENDDATE", typeof(DateTime), "CHECKERID", typeof(long), "CHECKERFNAME", "", "CHECKERLNAME", "", "CHECKDATE", typeof(DateTime), "APPROVED", 1, "CURRENCY", 1L,
                "CURRSHORT", "EUR", "TRRANSPRICE", 0.1f, "REVPRICE", 0.05f, "MGMTCOST", 10f, "TOTALCOST", 0f);
            // Row 2 names a system client and has a check date. Row 3 has no client of either kind
            // and has a send date.
            Add(table, "OFFID", 2L, "CLIENT", 8L, "MYCLIENT", typeof(long), "CHECKDATE", DateTime.Now);
            Add(table, "OFFID", 3L, "MYCLIENT", typeof(long), "SENDDATE", DateTime.Now);
            return table;
        }

        [Fact]
        public void AnOfferIsCalculatedFromTheAnalysis()
        {
            ProjectDetails project = ProjectDetailsTests.Project();
            var offer = new Offer { TranslationRate = 0.1, ProofreadingRate = 0.05, ProjectManagementRate = 10 };
            offer.AdditionalItems.Add(new OfferAdditionalCost { Cost = 5, SalesValue = 20 });
            // With the fixture analysis and rates 0.1 and 0.05, translation is 40×0.1×0.25 + 0 +
            // 200×0.1×0.5 + 200×0.1×0.75 + 800×0.1 = 106. Proofreading is 0 + 200×0.05×0.25 +
            // 1040×0.05 = 54.5. Management is 10 % of 160.5, which is 16.05. The total adds the
            // extra item's sales value of 20, not its cost of 5, giving 196.55.
            project.CalculateOffer(offer);

            // Translation lines come first, and the proofreading lines follow, numbered from 1
            // again. Low match gathers the 200 fuzzy, 800 no-match and 40 repeated words into
            // 1040.
            Assert.Equal(new[] { "Repetitions", "Context", "100%", "75% - 99%", "No match", "Context", "100%", "Low match" }, offer.Analysis.Select(a => a.Description).ToArray());
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 1, 2, 3 }, offer.Analysis.Select(a => a.Number).ToArray());
            Assert.Equal(new[] { 40, 50, 200, 200, 800, 50, 200, 1040 }, offer.Analysis.Select(a => a.Words).ToArray());
            // Context words are fully discounted for translation because the default settings skip
            // context matches. The proofreading lines carry discounts of 100, 75 and 0.
            Assert.Equal(new[] { 75, 100, 50, 25, 0, 100, 75, 0 }, offer.Analysis.Select(a => a.Discount).ToArray());
            Assert.Equal(106, offer.TranslationTotal, 6);
            Assert.Equal(54.5, offer.ProofreadingTotal, 6);
            Assert.Equal(16.05, offer.ProjectManagementTotal, 6);
            Assert.Equal(196.55, offer.Total, 6);

            project.Settings.tasksProofreading = false;
            project.Settings.tasksDontReview100Matches = true;
            // Labels are given in this order: repetitions, context, 100 %, no match, then the
            // three proofreading lines. An empty label keeps the default text. With proofreading
            // off, no proofreading lines are made, so Ctx goes unused.
            project.CalculateOffer(offer, "Reps", "", "Full", "", "Ctx", "", "");
            Assert.Equal(new[] { "Reps", "Context", "Full", "75% - 99%", "No match" }, offer.Analysis.Select(a => a.Description).ToArray());
            // Skipping reviews of 100 % matches makes the 100 % line fully discounted.
            Assert.Equal(100, offer.Analysis[2].Discount);
        }

        [Fact]
        public void ProofreadingLinesTakeTheirCustomLabels()
        {
            ProjectDetails project = ProjectDetailsTests.Project();
            project.Settings.tasksDontReviewContextMatches = false;
            var offer = new Offer();
            // With context matches reviewed, the translation Context line takes its range discount
            // of 75. The proofreading Context and 100 % lines are both at 75.
            project.CalculateOffer(offer, "", "", "", "Fresh", "Ctx", "Full", "Rest");

            Assert.Equal(new[] { "Repetitions", "Context", "100%", "75% - 99%", "Fresh", "Ctx", "Full", "Rest" }, offer.Analysis.Select(a => a.Description).ToArray());
            Assert.Equal(new[] { 75, 75, 50, 25, 0, 75, 75, 0 }, offer.Analysis.Select(a => a.Discount).ToArray());
        }

        [Fact]
        public void OffersTrackChangesAndCopyDeeply()
        {
            var offers = new OfferCollection(9, Offers());
            Offer offer = offers[0];

            // An offer read from rows starts out unmodified.
            Assert.False(offer.Modified);
            Assert.Equal(ProjectClientTypes.UserDefinedClient, offer.ClientType);
            // APPROVED is 1, but the row has no check date, so Approved stays null and the offer
            // stays editable.
            Assert.Null(offer.Approved);
            Assert.False(offer.ReadOnly);
            offer.TranslationRate = 0.2;
            Assert.True(offer.Modified);
            offer.Modified = false;
            Assert.False(offer.Modified);
            // Changing a field of an analysis item sets Modified again, not only changes to the
            // offer's own properties.
            offer.Analysis.Add(new OfferAnalysisItem { Words = 500 });
            offer.Modified = false;
            offer.Analysis[0].Words = 510;
            Assert.True(offer.Modified);

            offer.Scope.Add(new OfferScopeItem());
            offer.Files.Add("a.docx");
            // CopyDeep gives the copy its own Files and Scope lists and new scope items, so edits
            // to the copy leave the original alone.
            Offer copy = offer.CopyDeep();
            copy.Files.Add("b.docx");
            copy.Scope.Add(new OfferScopeItem());
            Assert.Single(offer.Files);
            Assert.Single(offer.Scope);
            Assert.NotSame(offer.Scope[0], copy.Scope[0]);
        }

        [Fact]
        public void OfferRowsSetClientApprovalAndLock()
        {
            var offers = new OfferCollection(9, Offers());

            // A CLIENT id with no MYCLIENT makes a system client. A check date sets Approved and
            // makes the offer read-only.
            Assert.Equal(ProjectClientTypes.SystemClient, offers[1].ClientType);
            Assert.Equal(8L, offers[1].ClientId);
            Assert.True(offers[1].Approved);
            Assert.True(offers[1].ReadOnly);
            // With neither client id the type is None, and a send date alone also makes the offer
            // read-only. ProjectId is the 9 passed to OfferCollection.
            Assert.Equal(ProjectClientTypes.None, offers[2].ClientType);
            Assert.True(offers[2].ReadOnly);
            Assert.Equal(9L, offers[2].ProjectId);
        }

        [Fact]
        public void OfferTemplatesLoadFromRows()
        {
            var row = Row("OFFTMPLT", 5L, "NAME", "Standard", "LANGUAGE", 39L, "LANGUAGE_NAME", "English", "LANGUAGE_CODE", "en", "ISDEFAULT", 1);
            // ToString shows the id, the name and the language code.
            Assert.Equal("5 - Standard (en)", new OfferTemplate(row).ToString());

            DataTable table = row.Table;
            foreach (string column in ("TITLE SUBTITLE ODATE ISSUER CONTACTPERSON PROJECTMANAER PROJECT SRCLANG TRGLANG CONFIDENTIAL PAYMENTDATE PAYMENTINFO ITEMSHEADER COSTHEADER " +
                                       "SERVICEHEADER MATCHHEADER WORDCNT WORDPRICE DISCOUNT PRICE TRANSLATIONCOST REVIEWCOST PROJECTCOST TRANSLATION REVIEW MANAMENTCOST REPETITION " +
                                       "CONTEXTMATCH MATCH100 NOMATCH SLOGAN FOOTERLT FOOTERLB FOOTERCT FOOTERCB FFOTERRT FOOTERRB").Split(' '))
            {
                table.Columns.Add(column);
                row[column] = column.ToLowerInvariant();
            }
            // Id is the 6 passed in, not the row's OFFTMPLT of 5. Payment and TaxInfo come from
            // PAYMENTDATE and PAYMENTINFO, and FooterRightTop comes from the FFOTERRT column as
            // spelled. Each added column holds its own name in lower case, so the mapping can be
            // read off the values.
            var details = new OfferTemplateDetails(6, row);
            Assert.Equal(6L, details.Id);
            Assert.True(details.IsDefault);
            Assert.Equal("paymentdate", details.Payment);
            Assert.Equal("paymentinfo", details.TaxInfo);
            Assert.Equal("ffoterrt", details.FooterRightTop);
            Assert.Empty(details.ScopeItems);
        }
    }
}
