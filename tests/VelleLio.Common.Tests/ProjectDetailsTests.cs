/*
 * Tests ProjectDetails planning on one shared fixture. It covers splitting allocated translation
 * into packages, estimating costs per worker, range and file, and building purchase orders, along
 * with the segment and package rules behind them. It also loads projects, periodic projects and
 * settings from rows. Project() is rebuilt for each test, so changes one test makes to settings,
 * team or analysis never reach another. The word counts used throughout are 40 repeated, 50
 * context, 200 at 100 %, 200 fuzzy and 800 with no match. Translation rates are 0.1 and 0.2, and
 * the proofreading rate is 0.05.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class ProjectDetailsTests
    {
        /// <summary>
        /// A Monday at 09:00, with a time of day so the tests can tell where dates are cut to
        /// midnight.
        /// </summary>
        static readonly DateTime Monday = new DateTime(2024, 6, 3, 9, 0, 0);

        /// <summary>
        /// SegmentId is file × 100 + number, so segment 3 of file 1 is 103. The match argument is
        /// the level that the analysis ranges are compared with.
        /// </summary>
        static ProjectSegmentAnalysis Segment(long file, int number, int words, int match, bool context = false, bool repetition = false)
        {
            return new ProjectSegmentAnalysis { FileId = file, SegmentId = file * 100 + number, Number = number, Words = words, MatchLevel = match, IsContextMatch = context, IsRepetition = repetition };
        }

        /// <summary>
        /// One currency, id 1 with short code EUR, which every team member uses, so the estimates
        /// print EUR.
        /// </summary>
        static readonly DataTable Currencies = Table("CURRID", 1L, "CURRSHORT", "EUR");

        /// <summary>
        /// Two documents, manual.docx and guide.docx, with 100 %, fuzzy, context, repetition and
        /// no-match segments; translators Ana (1 000 words a day, the manager) and Bo (250 words a
        /// day), both proofread by Cy; Di translates nothing.
        /// </summary>
        internal static ProjectDetails Project()
        {
            // All five parts that planning reads are set here; some tests null one of them to
            // check that CreatePackages refuses.
            var project = new ProjectDetails { Id = 9, Manager = 1, Settings = new ProjectSettings(), Analysis = new ProjectAnalysis(), Team = new ProjectTeam(), WorkAllocation = new ProjectWorkAllocation(), Files = new ProjectStorage() };
            project.Files.AddFile(new ProjectDocumentFile { Id = 1, Name = "manual.docx", Type = ProjectFileTypes.Document });
            project.Files.AddFile(new ProjectDocumentFile { Id = 2, Name = "guide.docx", Type = ProjectFileTypes.Document });
            // File 1 holds 690 words: 100 at 100 %, 200 at 85 %, a 50-word context match, a
            // 40-word repetition and 300 with no match.
            project.Analysis.Files.Add(new ProjectFileAnalysis(new[] { Segment(1, 1, 100, 100), Segment(1, 2, 200, 85), Segment(1, 3, 50, 0, context: true), Segment(1, 4, 40, 0, repetition: true), Segment(1, 5, 300, 0) }) { FileId = 1 });
            // File 2 holds 600 words: 500 with no match and 100 at 100 %.
            project.Analysis.Files.Add(new ProjectFileAnalysis(new[] { Segment(2, 1, 500, 0), Segment(2, 2, 100, 100) }) { FileId = 2 });
            // The ranges are added out of order, yet the estimates report them from repetitions to
            // no match. Context and repetitions get their own levels, 101 and 102, outside 0 to
            // 100.
            project.Analysis.Ranges.Add(new ProjectAnalysisRange { Range = "No match", MinValue = 0, MaxValue = 74, Discount = 0, IsNoMatchRange = true });
            project.Analysis.Ranges.Add(new ProjectAnalysisRange { Range = "75% - 99%", MinValue = 75, MaxValue = 99, Discount = 25 });
            project.Analysis.Ranges.Add(new ProjectAnalysisRange { Range = "Context", MinValue = 101, MaxValue = 101, Discount = 75, IsContextRange = true });
            project.Analysis.Ranges.Add(new ProjectAnalysisRange { Range = "Repetitions", MinValue = 102, MaxValue = 102, Discount = 75, IsRepetitionRange = true });
            project.Analysis.Ranges.Add(new ProjectAnalysisRange { Range = "100%", MinValue = 100, MaxValue = 100, Discount = 50, Is100Range = true });
            // Ana is also the project's Manager, id 1. Both translators name Cy as proofreader,
            // and Cy is free only from day 3, for one day.
            project.Team.Members.Add(new ProjectTeamMember { Id = 1, Name = "Ana", IsTranslator = true, TranslationProductivity = 1000, TranslationRate = 0.1, CurrencyId = 1, Proofreader = 3, AvailabilityStart = Monday, Availability = TimeSpan.FromDays(2) });
            project.Team.Members.Add(new ProjectTeamMember { Id = 2, Name = "Bo", IsTranslator = true, TranslationProductivity = 250, TranslationRate = 0.2, CurrencyId = 1, Proofreader = 3, AvailabilityStart = Monday, Availability = TimeSpan.FromDays(3) });
            project.Team.Members.Add(new ProjectTeamMember { Id = 3, Name = "Cy", IsProofreader = true, ProofreadingRate = 0.05, CurrencyId = 1, AvailabilityStart = Monday.AddDays(3), Availability = TimeSpan.FromDays(1) });
            // Di has no allocation, so Di gets no package, no cost entry and no purchase order.
            project.Team.Members.Add(new ProjectTeamMember { Id = 4, Name = "Di", IsTranslator = true, TranslationProductivity = 1000, TranslationRate = 0.1, CurrencyId = 1 });
            // Bo's allocation is listed first, yet the packages number Ana's first.
            project.WorkAllocation.Items.Add(new ProjectWorkItem { Task = ProjectWorkTasks.Translation, WorkerId = 2, WorkerName = "Bo", FileId = 2, StartSegment = 1, Segments = 2, StartDate = Monday, WordsForTranslation = 600 });
            project.WorkAllocation.Items.Add(new ProjectWorkItem { Task = ProjectWorkTasks.Translation, WorkerId = 1, WorkerName = "Ana", FileId = 1, StartSegment = 1, Segments = 5, StartDate = Monday, WordsForTranslation = 690 });
            // The proofreading allocation carries the dates that are copied onto every package.
            project.WorkAllocation.Items.Add(new ProjectWorkItem { Task = ProjectWorkTasks.Proofreading, WorkerId = 3, WorkerName = "Cy", StartDate = Monday.AddDays(3), EndDate = Monday.AddDays(4) });
            return project;
        }

        [Fact]
        public void AllocatedTranslationIsSplitIntoDailyPackages()
        {
            ProjectDetails project = Project();
            project.CreatePackages();

            // Packages are numbered 1 to 3: one for Ana and two for Bo, all proofread by Cy within
            // Cy's allocated window.
            Assert.Equal(new[] { 1, 2, 3 }, project.Packages.Select(p => p.Number).ToArray());
            Assert.Equal(new[] { 1L, 2L, 2L }, project.Packages.Select(p => p.TranslatorId).ToArray());
            Assert.All(project.Packages, p => Assert.Equal(3L, p.ProofreaderId));
            Assert.All(project.Packages, p => Assert.Equal(Monday.AddDays(3), p.ProofreadingStartDate));
            Assert.All(project.Packages, p => Assert.Equal(Monday.AddDays(4), p.ProofreadingEndDate));

            // Ana's 330 normalized words take 0.33 days from 09:00; the context segment is locked.
            ProjectPackage ana = project.Packages[0];
            // The start is cut to midnight, but the end counts from 09:00. Normalized words are 0
            // for the 100 % segment and for the repetition, 200 × (100 − 85) / 100 = 30 for the
            // fuzzy segment, none for the locked context match, and 300 for no match. That gives
            // 330, and 330 / 1000 a day = 0.33 days.
            Assert.Equal(Monday.Date, ana.TranslationStartDate);
            Assert.Equal(Monday.AddDays(0.33), ana.TranslationEndDate);
            Assert.Equal(new[] { 5 }, ana.FileParts.Select(p => p.Segments).ToArray());
            Assert.Equal(690, ana.Words);
            Assert.Equal(50, ana.LockedWords);
            Assert.Equal(330, ana.TranslationWords);
            // 690 words with 330 to translate give 100 − 330 × 100 / 690 ≈ 52.2, cut to 52.
            Assert.Equal(52, ana.MatchLevel);

            // Bo's 500 no-match words take two days, so his second segment starts a new package.
            Assert.Equal(Monday.Date, project.Packages[1].TranslationStartDate);
            // Bo's first package ends one second before the next midnight, and his next package
            // begins two days after Monday's midnight.
            Assert.Equal(Monday.Date.AddDays(1).AddSeconds(-1), project.Packages[1].TranslationEndDate);
            Assert.Equal(Monday.Date.AddDays(2), project.Packages[2].TranslationStartDate);
            // The second package starts at Bo's segment 2, the 100 % segment.
            Assert.Equal(2, project.Packages[2].FileParts.Single().StartSegment);
        }

        [Fact]
        public void APackageClosesOnceItHoldsMoreThan3000Words()
        {
            ProjectDetails project = Project();
            // Four 1500-word no-match segments replace file 2. Bo's allocation covers all four,
            // and his productivity is set so high that time never starts a new package.
            project.Analysis.Files[1] = new ProjectFileAnalysis(Enumerable.Range(1, 4).Select(n => Segment(2, n, 1500, 0))) { FileId = 2 };
            project.WorkAllocation.Items[0].Segments = 4;
            project.Team.Members[1].TranslationProductivity = 100000;
            project.CreatePackages();

            var bo = project.Packages.Where(p => p.TranslatorId == 2).ToList();
            // The running totals are 1500, 3000 and 4500. 3000 is not more than the limit, so the
            // package closes only at 4500, and the last segment forms a second package starting on
            // the same day.
            Assert.Equal(new[] { 4500, 1500 }, bo.Select(p => p.Words).ToArray());
            Assert.Equal(bo[0].TranslationStartDate, bo[1].TranslationStartDate);
        }

        [Fact]
        public void PackagesNeedAnAnalysisAnAllocationAndProductiveTranslators()
        {
            ProjectDetails project = Project();
            // A translator with productivity 0 makes CreatePackages throw.
            // Assert.Throws<Exception> passes only for System.Exception itself, not for a derived
            // type.
            project.Team.Members[0].TranslationProductivity = 0;
            Assert.Throws<Exception>(() => project.CreatePackages());
            project.Team = null;
            Assert.Throws<Exception>(() => project.CreatePackages());
            // Team is still null when WorkAllocation is cleared, so this last call lacks both.
            project.WorkAllocation = null;
            Assert.Throws<Exception>(() => project.CreatePackages());
        }

        [Fact]
        public void CostsAreEstimatedPerWorkerTaskAndRange()
        {
            ProjectDetails project = Project();
            // Per file, manual.docx translation is 5 + 15 + 30 + 5 + 4 = 59, because its context
            // and repeated segments, at level 0, are priced as no match. Cy is paid 640 × 0.05 =
            // 32 on that file. guide.docx costs 110 for translation and 600 × 0.05 = 30 for
            // proofreading. The asserts round to six decimals for floating-point error.
            project.CreateCostEstimation(Currencies);

            var ana = project.MembersCostEstimation.Where(c => c.WorkerId == 1).ToDictionary(c => c.MatchRange);
            // Each member's entries are keyed by the range name with its bounds, in the order
            // repetitions, context, 100 %, fuzzy, no match.
            Assert.Equal(new[] { "Repetitions (102-102)", "Context (101-101)", "100% (100-100)", "75% - 99% (75-99)", "No match (0-74)" }, ana.Keys.ToArray());
            Assert.Equal(40, ana["Repetitions (102-102)"].Words);
            // Repetitions cost 40 × 0.1 × (100 − 75) / 100 = 1.0. Context words are counted but
            // cost 0, because context matches are not reviewed by default.
            Assert.Equal(1.0, ana["Repetitions (102-102)"].Amount, 6);
            Assert.Equal(50, ana["Context (101-101)"].Words);
            Assert.Equal(0, ana["Context (101-101)"].Amount);
            // Only file 1's 100 words at 100 % are Ana's, so that line is 100 × 0.1 × 0.5 = 5. The
            // fuzzy rate is 0.1 × 0.75 = 0.075, and no match is 300 × 0.1 = 30.
            Assert.Equal(5.0, ana["100% (100-100)"].Amount, 6);
            Assert.Equal(0.075, ana["75% - 99% (75-99)"].RatePerWord, 6);
            Assert.Equal(30.0, ana["No match (0-74)"].Amount, 6);

            var cy = project.MembersCostEstimation.Where(c => c.WorkerId == 3).ToDictionary(c => c.MatchRange);
            // Cy's low-match line holds both translators' fuzzy, no-match and repeated words, 200
            // + 800 + 40 = 1040, at the full 0.05. The context and 100 % line holds only the 200
            // words at 100 %, priced at 0.05 × 0.25; unreviewed context words are left out.
            Assert.Equal(1040, cy["Low match & NoMatch"].Words);
            Assert.Equal(52.0, cy["Low match & NoMatch"].Amount, 6);
            Assert.Equal(200, cy["Context & 100% match"].Words);
            Assert.Equal(0.0125, cy["Context & 100% match"].RatePerWord, 6);

            // Per worker, Ana is 1 + 0 + 5 + 15 + 30 = 51, Bo is 500 × 0.2 + 100 × 0.2 × 0.5 =
            // 110, and Cy is 52 + 200 × 0.0125 = 54.5. Di, with no allocation, has no line.
            Assert.Equal(new[] { "Translation Ana 51 EUR", "Translation Bo 110 EUR", "Proofreading Cy 54.5 EUR" },
                project.CostEstimation.Select(c => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2} {3}", c.Task, c.WorkerName, Math.Round(c.Amount, 6), c.CurrencyShort)).ToArray());

            // Per file, translation ranges split by match level alone; the proofreader is paid for
            // every word that is not locked.
            Assert.Equal(new[] { "manual.docx Translation Ana 690 59 EUR", "manual.docx Proofreading Cy 640 32 EUR", "guide.docx Translation Bo 600 110 EUR", "guide.docx Proofreading Cy 600 30 EUR" },
                project.FilesCostEstimation.Select(c => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5}", c.FileName, c.Task, c.WorkerName, c.Words, Math.Round(c.Amount, 6), c.Currency)).ToArray());
        }

        [Fact]
        public void ExcludedMatchesAreNotChargedAndReviewedOnesAre()
        {
            ProjectDetails project = Project();
            // Here 100 % matches are skipped and context matches are reviewed. Ana's 100 % line
            // costs 0, her context line costs 50 × 0.1 × 0.25 = 1.25, and Cy's context and 100 %
            // line holds only the 50 context words.
            project.Settings.tasksDontReview100Matches = true;
            project.Settings.tasksDontReviewContextMatches = false;
            project.CreateCostEstimation(Currencies);

            var ana = project.MembersCostEstimation.Where(c => c.WorkerId == 1).ToDictionary(c => c.MatchRange);
            Assert.Equal(0, ana["100% (100-100)"].Amount);
            Assert.Equal(1.25, ana["Context (101-101)"].Amount, 6);
            Assert.Equal(50, project.MembersCostEstimation.Single(c => c.WorkerId == 3 && c.MatchRange == "Context & 100% match").Words);

            // Turning proofreading off drops every proofreading entry from the next estimate.
            project.Settings.tasksProofreading = false;
            project.CreateCostEstimation(Currencies);
            Assert.DoesNotContain(project.CostEstimation, c => c.Task == ProjectWorkTasks.Proofreading);

            // With no allocation at all, the estimate still produces entries.
            project.WorkAllocation.Items.Clear();
            project.CreateCostEstimation(Currencies);
            Assert.NotEmpty(project.CostEstimation);
        }

        [Fact]
        public void PurchaseOrdersCoverAWorkersPackages()
        {
            ProjectDetails project = Project();
            // Purchase orders are built from the packages, so CreatePackages runs first; with
            // Packages null, no order is made.
            project.CreatePackages();

            // Ana, who is also the Manager, gets a Confirmed order, while Bo and Cy get Waiting
            // ones.
            PurchaseOrder ana = project.CreatePurchaseOrder(1, ProjectWorkTasks.Translation);
            Assert.Equal(WorkStates.Confirmed, ana.WorkState);
            // Fixed lines use the texts reps, incontext and 100, and ranges use their own names.
            // The context line has 0 words because those words are locked. In total, 40 + 0 + 100
            // + 200 + 300 = 640 words cost 51, matching the estimate.
            Assert.Equal(new[] { "reps", "incontext", "100", "75% - 99%", "No match" }, ana.Items.Select(i => i.Description).ToArray());
            Assert.Equal(new[] { 40, 0, 100, 200, 300 }, ana.Items.Select(i => i.Words).ToArray());
            Assert.Equal(new[] { 75, 100, 50, 25, 0 }, ana.Items.Select(i => i.Discount).ToArray());
            Assert.Equal(640, ana.Words);
            Assert.Equal(51.0, ana.Amount, 6);
            Assert.Equal(0.1, ana.Rate);

            PurchaseOrder bo = project.CreatePurchaseOrder(2, ProjectWorkTasks.Translation);
            Assert.Equal(WorkStates.Waiting, bo.WorkState);
            // Bo's two packages give ten lines, numbered 1 to 10 across both.
            Assert.Equal(Enumerable.Range(1, 10).ToArray(), bo.Items.Select(i => i.Position).ToArray());
            Assert.Equal(110.0, bo.Amount, 6);

            // A repetition and a context match that are also 100 % matches are paid once, as the
            // estimate pays them.
            project.Analysis.Files[0].SegmentsAnalysis[2].MatchLevel = 100;
            project.Analysis.Files[0].SegmentsAnalysis[3].MatchLevel = 100;
            PurchaseOrder cy = project.CreatePurchaseOrder(3, ProjectWorkTasks.Proofreading);
            Assert.Equal(WorkStates.Waiting, cy.WorkState);
            // The 40 repeated words stay in the 1040 line and the 50 context words stay out of the
            // 200-word line, so the total is still 52 + 2.5 = 54.5. The first line starts when
            // Cy's allocation does.
            Assert.Equal(new[] { 200, 1040 }, cy.Items.Select(i => i.Words).ToArray());
            Assert.Equal(54.5, cy.Amount, 6);
            Assert.Equal(Monday.AddDays(3), cy.Items.First().StartDate);
            project.Settings.tasksDontReviewContextMatches = false;
            // Once context matches are reviewed, their 50 words join the first line, making it
            // 250.
            Assert.Equal(new[] { 250, 1040 }, project.CreatePurchaseOrder(3, ProjectWorkTasks.Proofreading).Items.Select(i => i.Words).ToArray());

            // A worker gets null when no package covers that worker for the task. Di has no
            // allocation, Cy does not translate, Ana does not proofread, no package covers
            // Terminology, and with Packages null there are no packages at all.
            Assert.Null(project.CreatePurchaseOrder(4, ProjectWorkTasks.Translation));
            Assert.Null(project.CreatePurchaseOrder(3, ProjectWorkTasks.Translation));
            Assert.Null(project.CreatePurchaseOrder(1, ProjectWorkTasks.Proofreading));
            Assert.Null(project.CreatePurchaseOrder(1, ProjectWorkTasks.Terminology));
            project.Packages = null;
            Assert.Null(project.CreatePurchaseOrder(1, ProjectWorkTasks.Translation));
        }

        [Fact]
        public void SegmentsCountUnderTheReviewSettings()
        {
            // With both skip settings on, the 100 % segment and the context match are not eligible
            // for translation, while a repetition is eligible even at 100 %.
            var settings = new ProjectSettings { tasksDontReview100Matches = true, tasksDontReviewContextMatches = true };
            ProjectSegmentAnalysis full = Segment(1, 1, 100, 100), fuzzy = Segment(1, 2, 100, 80), context = Segment(1, 3, 100, 0, context: true), repeated = Segment(1, 4, 100, 100, repetition: true);

            Assert.False(full.EligibleForTranslation(settings));
            Assert.False(context.EligibleForTranslation(settings));
            Assert.True(repeated.EligibleForTranslation(settings));
            // Normalized words scale with the missing match: 100 × (100 − 80) / 100 = 20. A
            // repetition counts as 0.
            Assert.Equal(20, fuzzy.GetNormalizedWords(settings), 6);
            Assert.Equal(0, repeated.NormalizedWords);

            var package = new ProjectPackage();
            // The 100 % and context segments are locked, 200 words in all. Only 20 of the 400
            // words remain to translate, giving MatchLevel 95. Consecutive segments of one file
            // form a single part.
            foreach (var s in new[] { full, fuzzy, context, repeated }) package.AddSegment(s, settings);
            Assert.Equal(200, package.LockedWords);
            Assert.Equal(95, package.MatchLevel);
            Assert.Equal(4, package.FileParts.Single().Segments);

            // 200 words with 1 to translate is 99.5 %, reported as 99, so a package with any words
            // left to translate does not show 100.
            var nearlyFull = new ProjectPackage { Words = 200, TranslationWords = 1 };
            Assert.Equal(99, nearlyFull.MatchLevel);
        }

        [Fact]
        public void ProjectsLoadFromRows()
        {
            var created = new DateTime(2024, 6, 1, 8, 0, 0);
            var table = Table("PRID", 9L, "PNAME", "Web", "PMANAGER", 1L, "MANAGERLNAME", "Novak", "MANAGERFNAME", "Ana", "PMANAGER_CLI", 5L, "MANAGERCNAME", "Acme",
                "POWNER", 2L, "OWNERLNAME", "Kos", "OWNERFNAME", "Eva", "POWNER_CLI", 6L, "OWNERCNAME", "Client Ltd", "PDOMAIN", 3L, "DOMAINNAME", "IT", "PTERMBASE", typeof(long),
                "PTMEMORY", 4L, "LANGSRC", 39L, "LANGTRG", 53L, "LANGSRCCODE", "en", "LANGTRGCODE", "de", "PCREATED", created, "PSTARTED", created, "PDEADLINE", created.AddDays(7),
                "PREFNO", "R1", "PINFO", "", "PSTATE", 2L, "PSETTINGS", 3L, "PTYPE", 4L, "POUTSOURCE", 1, "PMYCLIENT", typeof(long), "MYCLIENTNAME", "", "GPDEFAULT", 1,
                "PCREATOR", 1L, "CREATORLNAME", "Novak", "CREATORFNAME", "Ana", "PCREATOR_CLI", 5L, "CREATORCNAME", "Acme", "POUTSOURCER", typeof(long), "OUTSOURCERLNAME", "",
                "OUTSOURCERFNAME", "", "POUTSOURCER_CLI", typeof(long), "OUTSOURCERCNAME", "", "POUTSOURCED", typeof(DateTime), "POUTSOURCE_GOT", typeof(DateTime),
                "POUTSOURCE_BACK", typeof(DateTime), "PARCHIVED", typeof(DateTime), "PCLOSED", created, "HELD", typeof(DateTime), "HOLDER", typeof(long),
                "BLOCKED", typeof(DateTime), "BLOCKER", typeof(long), "PSEGMAXLEN", 80);
            Add(table, "PSTATE", 3L, "PSETTINGS", 2L, "PTYPE", 14L, "POUTSOURCE", 0, "PMYCLIENT", 7L, "MYCLIENTNAME", "Mine", "GPDEFAULT", 0);

            // In row 1, PTYPE 4 is PrivateTeam, PSTATE 2 is InProgress and active, PSETTINGS 3
            // turns native check on, and POUTSOURCE 1 is External. With no PMYCLIENT, the client
            // is the system client named by OWNERCNAME, and a null PTERMBASE gives GlossaryId -1.
            var project = new Project(table.Rows[0]);
            Assert.Equal(ProjectTypes.PrivateTeam, project.Type);
            Assert.Equal(ProjectStates.InProgress, project.State);
            Assert.True(project.IsActive);
            Assert.True(project.IsNativeCheck);
            Assert.Equal(ProjectSources.External, project.Source);
            Assert.Equal(ProjectClientTypes.SystemClient, project.ClientType);
            Assert.Equal("Client Ltd", project.ClientFirmName);
            Assert.Equal(-1, project.GlossaryId);
            Assert.Equal("en - de", project.Languages);
            // UniqueName is the name followed by the id and the short creation date in brackets.
            Assert.Equal("Web [9, " + created.ToShortDateString() + "]", project.UniqueName);
            // AllocatedPackages is not null after a row is loaded.
            Assert.NotNull(project.AllocatedPackages);

            // In row 2, PTYPE 14 is GitHub, PSTATE 3 is not active, PSETTINGS 2 has no native
            // check, and POUTSOURCE 0 is InHouse. PMYCLIENT 7 makes a user-defined client with
            // that id.
            var inHouse = new Project(table.Rows[1]);
            Assert.Equal(ProjectTypes.GitHub, inHouse.Type);
            Assert.False(inHouse.IsActive);
            Assert.False(inHouse.IsNativeCheck);
            Assert.Equal(ProjectSources.InHouse, inHouse.Source);
            Assert.Equal(ProjectClientTypes.UserDefinedClient, inHouse.ClientType);
            Assert.Equal(7L, inHouse.ClientFirmId);

            var details = new ProjectDetails();
            // ProjectDetails.LoadDataRow also reads the creator, outsourcing, closing, holding,
            // blocking and segment length columns. A null outsourcer or HELD gives null, and a
            // null BLOCKED gives false.
            details.LoadDataRow(table.Rows[0]);
            Assert.Equal("Novak Ana", details.CreatorName);
            Assert.Null(details.Outsourcer);
            Assert.Equal(created, details.CloseDate);
            Assert.Null(details.OnHoldDate);
            Assert.False(details.Blocked);
            Assert.Equal(80, details.TargetMaxLenght);
        }

        [Fact]
        public void PeriodicProjectsKnowTheirLatestVersionHoweverTheyAreLoaded()
        {
            // This row has none of the outsourcing, holding or blocking columns.
            DataTable table = Table("PRID", 9L, "PNAME", "Web", "PMANAGER", 1L, "MANAGERLNAME", "", "MANAGERFNAME", "", "PMANAGER_CLI", 5L, "POWNER", 2L, "OWNERLNAME", "",
                "OWNERFNAME", "", "POWNER_CLI", 6L, "PDOMAIN", 3L, "DOMAINNAME", "", "PTERMBASE", 1L, "PTMEMORY", typeof(long), "LANGSRC", 39L, "LANGTRG", 53L, "LANGSRCCODE", "en",
                "LANGTRGCODE", "de", "PCREATED", DateTime.Now, "PSTARTED", DateTime.Now, "PDEADLINE", DateTime.Now, "PREFNO", "", "PINFO", "", "PSTATE", 5L, "PSETTINGS", 0L,
                "PTYPE", 1L, "GPDEFAULT", 1);

            // The row has GPDEFAULT 1, and Latest reads true. PTYPE 1 reads as Standard and PSTATE
            // 5 as Undefined.
            var periodic = new PeriodicProject(table.Rows[0]);
            Assert.True(periodic.Latest);
            Assert.Equal(ProjectTypes.Standard, periodic.Type);
            Assert.Equal(ProjectStates.Undefined, periodic.State);

            Project reference = new PeriodicProject();
            // Loading through a Project-typed reference still sets Latest.
            reference.LoadDataRow(table.Rows[0]);
            Assert.True(((PeriodicProject)reference).Latest);
        }

        [Fact]
        public void ProjectSettingsAreSavedAndLoadedByName()
        {
            var settings = new ProjectSettings { packageSize = 2000 };
            // SaveInTable writes one row per setting, with KEY, the value as text in VALUE, and
            // the type name in TYPE.
            DataTable saved = settings.SaveInTable("settings");
            Assert.Equal("2000", saved.Select("KEY='packageSize'")[0]["VALUE"]);
            Assert.Equal("Boolean", saved.Select("KEY='tasksProofreading'")[0]["TYPE"]);

            // LoadFromTable reads different column names, AKEY and AVALUE.
            var rows = Table("AKEY", "packageSize", "AVALUE", "2500");
            Add(rows, "AKEY", "tasksProofreading", "AVALUE", "False");
            Add(rows, "AKEY", "currency", "AVALUE", "12");
            Add(rows, "AKEY", "timeMargin", "AVALUE", "soon");
            Add(rows, "AKEY", "fixedPackageSize", "AVALUE", "1");
            var loaded = new ProjectSettings();
            // Values that parse replace the current ones. Because soon is not a number, timeMargin
            // ends at 10, and 1 leaves fixedPackageSize false. Keys that are absent keep their
            // defaults, as tasksDontReviewContextMatches shows.
            loaded.LoadFromTable(rows);

            Assert.Equal(2500, loaded.packageSize);
            Assert.False(loaded.tasksProofreading);
            Assert.Equal(12L, loaded.currency);
            Assert.Equal(10, loaded.timeMargin);
            Assert.False(loaded.fixedPackageSize);
            Assert.True(loaded.tasksDontReviewContextMatches);
        }
    }
}
