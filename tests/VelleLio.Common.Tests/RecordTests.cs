/*
 * Builds single rows with the Row, Table and Add helpers and checks that each record type reads
 * its columns correctly. The record types are concordance and glossary hits, memory segments,
 * direct clients with notes and tasks, report lines, repository descriptors and archived projects.
 * A typeof(long) or typeof(DateTime) value makes a typed column holding null, which is what each
 * Null assertion relies on. Most checks pin a code-to-enum mapping, a name joined last name first,
 * or a ToString format.
 */
using System;
using System.Linq;
using System.Reflection;
using VelleLio.Common.GitHub;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class RecordTests
    {
        [Fact]
        public void ConcordanceHitsNameTheirDatabaseAndAReloadReplacesThem()
        {
            var table = Table("TEXTSRC", "red car", "TEXTTRG", "rotes Auto", "RANK", 90, "PID", 7L, "PNAME", "Web", "TMID", typeof(long), "TMNAME", "");
            var hits = new ConcordanceSearchItemCollection();
            // A second LoadDataTable replaces the first load rather than adding to it, leaving a
            // single hit.
            hits.LoadDataTable(table, DatabaseType.ProjectTM);
            hits.LoadDataTable(table, DatabaseType.TranslationMemory);

            ConcordanceSearchItem hit = hits.Single();
            // For a TranslationMemory hit the id is read from TMID, which is null here.
            Assert.Null(hit.DatabaseId);
            // ToString is the source text followed by ", Rank: " and the rank.
            Assert.Equal("red car, Rank: 90", hit.ToString());
            hit = new ConcordanceSearchItem(table.Rows[0], DatabaseType.ProjectGlossary);
            // For a ProjectGlossary hit the id comes from PID, which is 7.
            Assert.Equal(7L, hit.DatabaseId);
            hit.SwitchSourceAndTarget();
            Assert.Equal("rotes Auto", hit.SourceText);
        }

        [Fact]
        public void GlossaryHitsReadTheSegmentAndItsTranslatorAndReviewer()
        {
            var row = Row("ID", 3L, "TEXTSRC", "car", "TEXTTRG", "Auto", "TSTATE", 3, "TRANSLATOR", 4L, "TRANSLATORLNAME", "Novak", "TRANSLATORFNAME", "Ana",
                          "TRANSTIME", new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc), "ICREVIEWER", typeof(long), "ICREVIEWERLNAME", "", "ICREVIEWERFNAME", "",
                          "ICREVTIME", typeof(DateTime), "ICREVSTATE", 2, "TB", 8L, "PID", 9L, "PNAME", "Web", "RANK", 100);
            var hit = new GlossarySearchSegment(row);

            // TSTATE 3 maps to Proofread, and ICREVSTATE 2 maps to Accepted.
            Assert.Equal(SegmentState.Proofread, hit.State);
            // The modifier name is built from the translator columns, last name, a space, then
            // first name.
            Assert.Equal("Novak Ana", hit.ModifierName);
            // DateTime equality ignores Kind, so the UTC TRANSTIME matches this value.
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), hit.ModifiedUtc);
            Assert.Null(hit.ICReviewerId);
            Assert.Equal(ExternalReviewState.Accepted, hit.ICReviewState);
            // The glossary package id is read from TB.
            Assert.Equal(8L, hit.GlossaryPackageId);
            Assert.Equal(100, hit.Rank);
        }

        [Fact]
        public void TranslationMemorySegmentsMapTheirStoredState()
        {
            var segment = new TranslationMemorySegment(Row("SEGID", 1L, "SEGSEG", 2L, "STATE", 4L, "LANGID", 3L, "LANGSHORT", "de", "MODIFIED", DateTime.Now,
                                                           "MODIFIER", 5L, "MODIFEIRLNAME", "Novak", "MODIFERFNAME", "Ana", "TXT", "Auto"));
            // Stored state 4 maps to SignedOff.
            Assert.Equal(SegmentState.SignedOff, segment.State);
            Assert.Equal("Novak Ana", segment.ModifierName);
        }

        [Fact]
        public void DirectClientsLoadWithTheirNotesAndTasks()
        {
            var client = new DirectClient(Row("MCID", 1L, "MCNAME", "Acme", "MCCITY", "", "MCSTREET", "", "MCCOUNTRY", "", "MCPOSTAL", "", "MCSTATE", "", "MCTAXNUMBER", "",
                "MCREVERSEVAT", 1, "MCCONTACT", "", "MCTITLE", "", "MCPHONE1", "", "MCPHONE2", "", "MCEMAIL", "", "MCFAX", "", "MAPCLID", typeof(long), "MAPCLNAME", "",
                "SUEMAIL", "", "MCCOS", 2L, "MCMANAGER", 3L, "MANAGERLNAME", "Novak", "MANAGERFNAME", "Ana", "TMID", 4L, "TID", typeof(long)));

            // MCREVERSEVAT 1 reads as true, and a null MAPCLID gives no system client.
            Assert.True(client.TaxReverseCharge);
            Assert.Null(client.SystemClientId);
            Assert.Equal(4L, client.MasterTranslationMemory);
            Assert.Equal("Novak Ana", client.ManagerName);
            // Notes starts as an empty collection, while History stays null.
            Assert.Empty(client.Notes);
            Assert.Null(client.History);

            var notes = new DirectClientNoteCollection(Table("MCNID", 1L, "MCNTOPIC", "Call", "MCNTXT", "Called", "UID", 2L, "ULNAME", "Novak", "UFNAME", "Ana", "MODIFIED", DateTime.Now));
            Assert.Equal("Call", notes.Single().Title);

            var tasks = new DirectClientTaskCollection(Table("MCTID", 1L, "MCTTXT", "Translate", "MODIFIED", DateTime.Now, "MCTDEADLINE", DateTime.Now, "UID", 2L, "ULNAME", "", "UFNAME", "",
                "MCTCLOSED", typeof(DateTime), "MCTCLOSER", typeof(long), "MCTCLOSERLNAME", "", "MCTCLOSERFNAME", ""));
            // A null MCTCLOSED means the task is not done. ToString is "(id) - text".
            Assert.False(tasks.Single().IsDone);
            Assert.Equal("(1) - Translate", tasks.Single().ToString());
        }

        [Fact]
        public void ReportRowsReadTheirFiguresAndTasks()
        {
            var langs = new LangReportItemCollection(Table("LSRCID", 1L, "LTRGID", 2L, "LSRC", "en", "LTRG", "de", "CURR", "EUR", "TWORDCNT", 100, "TAVG", 0.5f,
                "RWORDCNT", 50, "RAVG", 0.25f, "OVAL", 75f, "IVAL", 50f));
            // The float 0.25 is exact in binary, so it compares equal as a double.
            Assert.Equal(0.25, langs.Single().ProofreadingAverageRate);

            var costs = Table("UID", 1L, "ULNAME", "Novak", "UFNAME", "Ana", "ULANG", "de", "LSRC", "en", "LTRG", "de", "PCNT", 2, "OVAL", 1f, "OCURR", "EUR",
                "IVAL", 1f, "ICURR", "EUR", "AVGPRICE", 0.1f, "UCURR", "EUR", "TSERVICE", 2L);
            Add(costs, "TSERVICE", 9L);
            var translatorCosts = new TranslatorCostCollection(costs);
            // TSERVICE 2 maps to Proofreading, and the unknown 9 maps to Undefined.
            Assert.Equal(new[] { ProjectWorkTasks.Proofreading, ProjectWorkTasks.Undefined }, translatorCosts.Select(c => c.TaskType).ToArray());
            // Languages joins the source and target codes with " - ".
            Assert.Equal("en - de", translatorCosts[0].Languages);

            var work = new WorkInProgressItemCollection(Table("MYCLIENTNAME", "Acme", "COST", 10f, "CURR", 1L, "CURRSHORT", "EUR", "INCOME", 30f, "PROFIT", 20f,
                "PID", 5L, "PROJECTNAME", "Web", "PROJECTPART", 0.5f));
            // ToString is "project id: project name, Profit: profit currency".
            Assert.Equal("5: Web, Profit: 20 EUR", work.Single().ToString());
        }

        [Fact]
        public void GitHubDescriptorsLoadAndMapTheirSynchronizationPeriod()
        {
            var project = new GitHubProject(Row("GPID", 1L, "GPNAME", "Site", "GPNATIVECHECK", 0, "GPNATIVECHECKER", typeof(long), "NCLNAME", "", "NCFNAME", "",
                "GITNAME", "site", "GPLANGSRC", 2L, "LANGSRCCODE", "en", "GPDESCRIPTION", "", "GPSYNCHRONIZED", typeof(DateTime)));
            Assert.Null(project.NativeCheckerId);
            Assert.Null(project.LastSynchronization);
            Assert.Equal("Site (,TU)", project.ToString());

            // Add returns the table it extends, so it can wrap Table directly. The second row
            // changes only LANGCODE, and the collection's ToString joins the codes with ", ".
            var translations = new GitHubProjectTranslationCollection(Add(Table("GPLANGTRG", 3L, "LANGCODE", "de", "GPENABLED", 1, "TRANSLATORLNAME", "", "TRANSLATORFNAME", "", "GPTRANSLATOR", 4L), "LANGCODE", "fr"));
            Assert.Equal("de, fr", translations.ToString());

            var repository = new GitHubRepository(Row("GRID", 1L, "GRNAME", "Repo", "GRDESCRIPTION", "", "GITID", 5, "GITNAME", "org/repo", "GITTOKEN", "t",
                "GRSYNCDAY", 1, "GRSYNCTIME", TimeSpan.FromHours(2), "GRSYNCPERIOD", 7, "GRSYNCHRONIZED", typeof(DateTime)));
            // GRSYNCPERIOD 7 maps to Weekly. The loop then checks that every enum value survives a
            // round trip through its stored code.
            Assert.Equal(SyncrhonizationPeriod.Weekly, repository.SynchronizationPeriod);
            Assert.Equal("org/repo", repository.ServerRepository.Name);
            foreach (SyncrhonizationPeriod period in Enum.GetValues(typeof(SyncrhonizationPeriod)))
                Assert.Equal(period, GitHubRepository.DbToSyncPeriod(GitHubRepository.SyncPeriodToDb(period)));
        }

        [Fact]
        public void ArchivedProjectsWriteTheirFieldsAndListsAsXml()
        {
            // Both record constructors are non-public, so they are reached through Activator with
            // NonPublic and Instance binding and their arguments in declaration order.
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var project = (ArchivedProject)Activator.CreateInstance(typeof(ArchivedProject), flags, null, new object[] { 42L, 7L, DateTime.Today, DateTime.Today, DateTime.Today, 3L, "Acme" }, null);
            project.AddTermbase((ArchivedProjectTermbase)Activator.CreateInstance(typeof(ArchivedProjectTermbase), flags, null, new object[] { 5L, "Legal terms" }, null));

            // ToXml writes both the project's own fields and its termbase list.
            string xml = project.ToXml();
            Assert.Contains("Acme", xml);
            Assert.Contains("Legal terms", xml);
        }
    }
}
