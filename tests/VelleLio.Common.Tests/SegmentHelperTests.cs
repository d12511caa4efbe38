/*
 * Checks SegmentHelper against one source segment holding a bold tag pair and a line-break
 * placeholder. It covers validation flags and counts, tag extraction, HTML rendering of tags as
 * images, tag and entity removal, carrying numbers into proposals, and mapping segment states to
 * stored codes. Validate takes the source, the target, a state code and an optional maximum
 * length. ToText joins the raised flags, each followed by a semicolon.
 */
using System.Linq;
using Xunit;

namespace VelleLio.Common.Tests
{
    public class SegmentHelperTests
    {
        const string Bpt = "<bpt id=\"1\">&lt;b&gt;</bpt>";
        const string Ept = "<ept id=\"1\">&lt;/b&gt;</ept>";
        const string Ph = "<ph id=\"2\">&lt;br/&gt;</ph>";
        /// <summary>
        /// Read as text, this is "Press Save now 2 times", with the bold pair around Save and the
        /// placeholder at the end.
        /// </summary>
        const string Source = "Press " + Bpt + "Save" + Ept + " now 2 times" + Ph;

        [Fact]
        public void ValidateAcceptsAFaithfulTranslation()
        {
            SegmentValidationResult result = SegmentHelper.Validate(Source, "Drücken " + Bpt + "Sichern" + Ept + " jetzt 2 mal" + Ph, 2, 80);

            Assert.Equal(SegmentValidationState.Valid, result.State);
            Assert.Equal("", result.ToText());
        }

        [Theory]
        [InlineData("Drücken " + Bpt + "Sichern" + Ept + " jetzt 2 mal", "MissingTags;", 1, 0)]
        [InlineData("Drücken " + Bpt + "Sichern" + Ept + " jetzt 2 mal<ph id=\"3\">x</ph>", "DifferentTags;MissingTags;", 2, 0)]
        [InlineData("Drücken " + Ept + "Sichern" + Bpt + " jetzt 2 mal" + Ph, "DifferentTagSpaces;IncorrectTagOrder;PossibleIncorrectTagOrder;", 1, 2)]
        [InlineData("Drücken" + Bpt + "Sichern" + Ept + " jetzt 2 mal" + Ph, "DifferentTagSpaces;", 0, 1)]
        [InlineData(" Drücken " + Bpt + "Sichern" + Ept + " jetzt  2 mal" + Ph + " ", "DifferentLeadingSpaces;DifferentTrailingSpaces;DifferentTagSpaces;HasDoubleSpaces;", 0, 4)]
        [InlineData("Drücken " + Bpt + "Sichern" + Ept + " jetzt jetzt 2 mal" + Ph, "RepeatedWords;", 0, 1)]
        [InlineData("Drücken " + Bpt + "Sichern" + Ept + " jetzt 2 mal 5" + Ph, "NumericMismatch;", 0, 1)]
        public void ValidateFlagsEachFault(string target, string text, int errors, int warnings)
        {
            SegmentValidationResult result = SegmentHelper.Validate(Source, target, 2, null);

            Assert.Equal(text, result.ToText());
            Assert.Equal(errors, result.NumberOfErrors);
            Assert.Equal(warnings, result.NumerOfWarnings);
            // Any error makes the state Error; warnings alone give Warning.
            Assert.Equal(errors > 0 ? SegmentValidationState.Error : SegmentValidationState.Warning, result.State);
        }

        [Fact]
        public void ValidateCountsLengthWithoutTagsAndSkipsUntranslatedSegments()
        {
            string target = "Drücken " + Bpt + "Sichern" + Ept + " jetzt 2 mal" + Ph;
            // Length is counted without tags: "Drücken " (8) + "Sichern" (7) + " jetzt 2 mal" (12)
            // = 27. A limit of 27 passes and 26 is exceeded.
            Assert.False(SegmentHelper.Validate(Source, target, 2, 27).MaxLengthExceeded);
            Assert.True(SegmentHelper.Validate(Source, target, 2, 26).MaxLengthExceeded);

            // State code 0 marks a draft that is reported as a warning.
            SegmentValidationResult draft = SegmentHelper.Validate(Source, "x", 0, null);
            Assert.True(draft.Draft);
            Assert.Equal(SegmentValidationState.Warning, draft.State);
            // An empty target, or state code 1, raises no flags at all.
            Assert.Equal("", SegmentHelper.Validate(Source, "", 0, null).ToText());
            Assert.Equal("", SegmentHelper.Validate(Source, "x", 1, null).ToText());
            // Empty source and target under state code 2 still give Error.
            Assert.Equal(SegmentValidationState.Error, SegmentHelper.Validate("", "", 2, null).State);
            Assert.Equal(SegmentValidationState.Unknown, new SegmentValidationResult().State);
        }

        [Fact]
        public void ExtractSegmentTagsNumbersPairsAlikeAndMissingTagsAreReportedOncePerNumber()
        {
            // A bpt and its ept share the number taken from their id. PositionInText is the index
            // of the tag's opening '<'.
            var tags = SegmentHelper.ExtractSegmentTags(Source);

            Assert.Equal(new[] { SegmentTag.SegmentTagType.FormatStart, SegmentTag.SegmentTagType.FormatEnd, SegmentTag.SegmentTagType.PlaceHolder }, tags.Select(t => t.TagType).ToArray());
            Assert.Equal(new[] { 1, 1, 2 }, tags.Select(t => t.TagNumber));
            Assert.Equal(Source.IndexOf("<ept"), tags[1].PositionInText);

            // Both tags of pair 1 are missing, yet number 1 is reported only once, followed by 2.
            var missing = SegmentHelper.GetMissingTags(Source, "Drücken Sichern");
            Assert.Equal(new[] { 1, 2 }, missing.Select(t => t.TagNumber));
            Assert.Empty(SegmentHelper.GetMissingTags(Source, Source));
        }

        [Fact]
        public void SegmentTagsRenderAsTheEditorImages()
        {
            // The helper gets the editor's resource manager before any rendering.
            SegmentHelper.Initilize(SegmentEditor.Properties.Resources.ResourceManager);

            string html = SegmentHelper.GetSourceAsHtml(Source);
            // A space next to a tag becomes &nbsp; followed by a zero-width space, and each tag
            // becomes a base64 bitmap image whose id is its type plus its number. The exact
            // spacing before "/>" differs between bpt and the other tags, and these checks pin it.
            Assert.StartsWith("Press&nbsp;&#x200B;<img src=\"data:image/bmp;base64,", html);
            Assert.Contains("id=\"bpt1\"/>Save<img", html);
            Assert.Contains("id=\"ept1\" />&nbsp;&#x200B;now", html);
            Assert.EndsWith("id=\"ph2\" />", html);

            // The target's tags take the numbers of the logically equal source tags.
            string target = SegmentHelper.GetTargetAsHtml(Ph + "x", SegmentHelper.ExtractSegmentTags(Source));
            Assert.Contains("id=\"ph2\" />x", target);

            string high = SegmentHelper.GetTagRepresentation(SegmentTag.SegmentTagType.FormatEnd, 31);
            Assert.EndsWith("id=\"ept31\"/>", high);
            // With the id text removed, the images for number 1 and number 31 still differ, so the
            // image depends on the number.
            Assert.NotEqual(SegmentHelper.GetTagRepresentation(SegmentTag.SegmentTagType.FormatEnd, 1).Replace("ept1\" ", ""), high.Replace("ept31\"", ""));
        }

        [Fact]
        public void TagsAndEntitiesAreStrippedOrReplaced()
        {
            // Removing drops each tag together with its content. Replacing puts one marker per
            // tag, so three tags give three "#".
            Assert.Equal("Press Save now 2 times", SegmentHelper.RemoveXliffTags(Source));
            Assert.Equal("Press #Save# now 2 times#", SegmentHelper.ReplaceXliffTags(Source, "#"));
            Assert.Equal("a&amp;b&lt;c&gt;", SegmentHelper.EncodeHtmlEntities("a&b<c>"));
            // Decoding runs a single pass, so "&amp;lt;" becomes "&lt;" and not "<".
            Assert.Equal("a&lt;b", SegmentHelper.DecodeHtmlEntites("a&amp;lt;b"));
            // Each entity or tag becomes spaces of its own length: "&amp;" (5) gives five spaces
            // and "<i>" (3) gives three.
            Assert.Equal("a     b   c", SegmentHelper.ClearHtmlTags("a&amp;b<i>c"));
        }

        [Theory]
        [InlineData("Page 12 of 30", "Seite 10 von 20", "Page 10 of 20", "Seite 12 von 30")]
        [InlineData("Buy 3 apples", "Kaufe 2 Äpfel", "Take 2 apples", "Kaufe 2 Äpfel")]
        [InlineData("(3) (13)", "(21) (1)", "(1) (21)", "(13) (3)")]
        public void ReplaceNumbersCarriesTheSourceNumbersIntoTheProposal(string source, string proposalTarget, string proposalSource, string expected)
        {
            Assert.Equal(expected, SegmentHelper.ReplaceNumbers(source, proposalSource, proposalTarget));
        }

        [Fact]
        public void SegmentStatesMapToTheirStoredCodes()
        {
            foreach (SegmentState state in new[] { SegmentState.NotTranslated, SegmentState.Pretranslated, SegmentState.Translated, SegmentState.Proofread, SegmentState.SignedOff })
                Assert.Equal(state, SegmentHelper.DBStateToSegmentState(SegmentHelper.SegmentStateToDBState(state)));
            // Proofread is stored as 3, and the unknown code 9 falls back to NotTranslated.
            Assert.Equal(3, SegmentHelper.SegmentStateToDBState(SegmentState.Proofread));
            Assert.Equal(SegmentState.NotTranslated, SegmentHelper.DBStateToSegmentState(9));
        }
    }
}
