/*
 * Checks that ProposalCollection reads proposal rows, orders them per segment, and strips tags
 * from some of them. It also checks how segments derive context hashes from their neighbours.
 * Table builds the first row. Each Add row sets only the columns it changes; the rest match the
 * first row, as the segment-text assertion shows. CRC32 is the string extension the hashes are
 * built on.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class ProposalTests
    {
        /// <summary>
        /// A bold pair written as XLIFF bpt/ept tags, with the HTML inside escaped as entities.
        /// </summary>
        const string Tagged = "Press <bpt id=\"1\">&lt;b&gt;</bpt>Save<ept id=\"1\">&lt;/b&gt;</ept>";
        const string TaggedTarget = "Drücken <bpt id=\"1\">&lt;b&gt;</bpt>Sichern<ept id=\"1\">&lt;/b&gt;</ept>";

        static DataTable Proposals()
        {
            // A typeof(long) or typeof(DateTime) value makes a typed column holding null, which is
            // how the first row has no reviewer and no review time.
            var table = Table("PRPID", 1L, "SRCID", 1L, "TRGID", 2L, "SRCTXT", Tagged, "PRPTXT", Tagged, "TRGTXT", TaggedTarget, "TMID", 3L,
                "TRANSLATOR", 4L, "TRANSLATORLNAME", "Novak", "TRANSLATORFNAME", "Ana", "REVIEWER", typeof(long), "REVIEWERLNAME", "", "REVIEWERFNAME", "",
                "TRANSTIME", new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc), "REVTIME", typeof(DateTime), "TSTATE", 2L, "NONEQT", 0, "SRCCTXHASH", 5L,
                "TMNAME", "Main", "PRPDOMAIN", 0L, "TMPRIO", 1, "PENMUL", 0, "PENREF", 0, "PENDOM", 0, "PENTAG", 0, "CNTXMATCH", 0, "FREQ", 1, "MYTEAM", 1, "TOTALRANK", 70);
            Add(table, "PRPID", 2L, "PRPTXT", "Press <ph id=\"1\">x</ph>Save", "TRGTXT", "Drücken <ph id=\"1\">x</ph>Sichern");
            // Row 3 is the only context match (CNTXMATCH 1), and it carries a reviewer.
            Add(table, "PRPID", 3L, "PRPTXT", "Press Save", "TOTALRANK", 95, "CNTXMATCH", 1, "REVIEWER", 6L, "REVIEWERLNAME", "Kos", "REVIEWERFNAME", "Eva");
            Add(table, "PRPID", 4L, "PRPTXT", "Press <ph id=\"1\">x</ph>", "TOTALRANK", 99);
            // Row 5 belongs to source segment 9, so it never appears among segment 1's proposals.
            Add(table, "PRPID", 5L, "SRCID", 9L, "TOTALRANK", 100);
            return table;
        }

        [Fact]
        public void ProposalsOfASegmentComeContextMatchFirstThenByRank()
        {
            var proposals = new ProposalCollection(Proposals());

            // Order 3, 4, 1, 2: context match 3 leads even though its rank 95 is below row 4's 99.
            // Rows 1 and 2 tie at rank 70 and keep their row order.
            Assert.Equal(new[] { 3L, 4L, 1L, 2L }, proposals.GetProposalsForSegment(1).Select(p => p.Id).ToArray());
            Proposal best = proposals.GetProposalsForSegment(1).First();
            // The effective name comes from the reviewer, last name first. The effective date is
            // null because REVTIME is null.
            Assert.Equal("Kos Eva", best.EffectiveTranslatorName);
            Assert.Null(best.EffectiveTranslationDate);
            // DateTime equality ignores Kind, so the UTC value equals this unspecified one.
            Assert.Equal(new DateTime(2020, 1, 1), proposals[0].TranslationDateUtc);
            Assert.Equal(SegmentState.Translated, proposals[0].State);
        }

        [Fact]
        public void LowRankedProposalsLoseTheirTagsOnlyWhenTheTagsDiffer()
        {
            var proposals = new ProposalCollection(Proposals());

            // Row 1 is ranked 70, and its tags equal the segment's, so both texts keep them.
            Assert.Equal(Tagged, proposals[0].ProposalSourceText);
            Assert.Equal(TaggedTarget, proposals[0].ProposalTargetText);
            // Row 2 is also ranked 70, but its ph tag differs from the segment's bpt/ept pair. Its
            // tags are removed from both texts, while the segment text keeps its own.
            Assert.Equal("Press Save", proposals[1].ProposalSourceText);
            Assert.Equal("Drücken Sichern", proposals[1].ProposalTargetText);
            Assert.Equal(Tagged, proposals[1].SegmentSourceText);
            // Row 4 keeps its differing tag because it is ranked 99.
            Assert.Equal("Press <ph id=\"1\">x</ph>", proposals[3].ProposalSourceText);
        }

        [Fact]
        public void ContextHashesDependOnTheNeighbours()
        {
            // 0xCBF43926 is the standard CRC-32 check value for "123456789", and the empty string
            // hashes to 0.
            Assert.Equal(0xCBF43926L, "123456789".CRC32());
            Assert.Equal(0L, "".CRC32());

            var first = new Segment { Source = "a" };
            var middle = new Segment { Source = "b" };
            var last = new Segment { Source = "c" };
            // A segment with no previous neighbour hashes its own source. A middle segment hashes
            // previous plus next ("ac"), without its own text. A segment with no next neighbour
            // hashes its own source plus 1, even when it also has no previous one.
            Assert.Equal("a".CRC32(), first.ComputeContextHash(null, middle));
            Assert.Equal("ac".CRC32(), middle.ComputeContextHash(first, last));
            Assert.Equal("c".CRC32() + 1, last.ComputeContextHash(middle, null));
            // ComputeContextHash also stores its result in ContextHash.
            Assert.Equal("c".CRC32() + 1, last.ContextHash);
            Assert.Equal("b".CRC32() + 1, middle.ComputeContextHash(null, null));
        }

        [Fact]
        public void DocumentSegmentsAreHashedPerFileInIdOrder()
        {
            var segments = new DocProcessorSegmentCollection
            {
                new DocProcessorSegment { Id = 3, FileId = 1, Text = "c" },
                new DocProcessorSegment { Id = 1, FileId = 1, Text = "a" },
                new DocProcessorSegment { Id = 2, FileId = 1, Text = "b" },
                new DocProcessorSegment { Id = 4, FileId = 2, Text = "d" },
            };
            // Hashing works per FileId in Id order, so file 1 runs a, b, c. That makes c last
            // (+1), a first and b the middle one ("ac"), while d is alone in file 2 (+1). The
            // results are read back in insertion order.
            segments.ComputeContextHashes();

            Assert.Equal(new[] { "c".CRC32() + 1, "a".CRC32(), "ac".CRC32(), "d".CRC32() + 1 }, segments.Select(s => s.ContextHash).ToArray());
        }
    }
}
