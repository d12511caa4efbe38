/*
 * Exercises the settings types through round trips: compressing and decompressing a stream,
 * parsing tag definitions from text and from a file, writing processing options and project file
 * filters to XML and reading them back, mapping file names and extensions to filter ids, and
 * parsing preprocessing notes and ITS rules. Each test builds its own input inline, runs one
 * write/read or parse path, and checks the values that come out. No state is shared between tests,
 * so they can run in any order. The expected strings also pin down the exact XML and display
 * formats these types produce, so a change to either format fails here.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using VelleLio.Common.Interop;
using Xunit;

namespace VelleLio.Common.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void CompressedStreamsDecompressToTheSameBytes()
        {
            // 10,000 repeated characters give highly redundant input, so the compressed stream
            // must be smaller. The "end" tail checks that the last bytes survive the trip.
            byte[] data = Encoding.UTF8.GetBytes(new string('x', 10000) + "end");
            Stream packed = CompressionHelper.Compress(new MemoryStream(data));

            Assert.True(packed.Length < data.Length);
            // Decompress is cast to MemoryStream because the comparison needs ToArray. The cast
            // fails if the returned stream type changes.
            Assert.Equal(data, ((MemoryStream)CompressionHelper.Decompress(packed)).ToArray());
        }

        [Fact]
        public void TradosDefinitionsYieldTheRulesOfTheTagsSection()
        {
            var parser = new TradosXmlDefinitionParser();
            // Only entries under [Tags] are expected to become elements. X in [Settings] and T5 in
            // [Other] are skipped, and T3, whose name contains a space, is dropped. A bare name
            // becomes //name, and the double quotes in T2's predicate come back as single quotes.
            parser.LoadText("[Settings]\r\nX=ignored:Internal\r\n[Tags]\r\nT1=para:External\r\nT2=b[@class=\"em\"]:Internal,Group\r\nT3=bad name:Internal\r\nT4=note[@lang]:External\r\n[Other]\r\nT5=late:Internal");

            Assert.Equal(new[] { "//para", "//b[@class='em']", "//note[@lang]" }, parser.Elements.Select(e => e.XPath));
            // T2's flags "Internal,Group" are expected to set Internal and clear Extract, while
            // T1's "External" sets Extract.
            Assert.True(parser.Elements[1].Internal);
            Assert.False(parser.Elements[1].Extract);
            Assert.True(parser.Elements[0].Extract);

            string path = Path.GetTempFileName();
            // This file uses \n line endings where the text above uses \r\n, so together the two
            // cases check that both separators are read.
            File.WriteAllText(path, "[Tags]\nT1=title:External\n");
            var fromFile = new TradosXmlDefinitionParser();
            fromFile.LoadFile(path);
            // The temp file is deleted before the assertion, so a failing check does not leave it
            // behind.
            File.Delete(path);
            Assert.Equal("title", fromFile.Elements.Single().Name);
        }

        [Fact]
        public void FileProcessingOptionsSurviveAnXmlRoundTrip()
        {
            var options = new FileProcessingOptions { ActiveFilter = FileProcessingOptions.MSWordFilter, WordExtrHiddenText = true, WordSegParagraph = true };

            var all = new FileProcessingOptions(options.SerializeToXml(false));
            Assert.Equal(FileProcessingOptions.MSWordFilter, all.ActiveFilter);
            Assert.True(all.WordExtrHiddenText);
            Assert.True(all.WordSegParagraph);
            // The display form is the filter name followed by its active options in parentheses.
            // Here Seg:Par stands for WordSegParagraph and H for WordExtrHiddenText.
            Assert.Equal("MSWord (Seg:Par; H)", all.ToString());
            // Text that is not XML does not throw; the options fall back to Unknown.
            Assert.Equal(FileProcessingOptions.Unknown, new FileProcessingOptions("not xml").ActiveFilter);
            // Default options write an empty processing element.
            Assert.Equal("<processing />", new FileProcessingOptions().SerializeToXml());
            var text = new FileProcessingOptions { ActiveFilter = FileProcessingOptions.PlainTextFilter };
            Assert.Equal(FileProcessingOptions.PlainTextFilter, new FileProcessingOptions(text.SerializeToXml()).ActiveFilter);
        }

        /// <summary>
        /// Extension matching ignores case (.DOCX). A missing extension and an unrecognised one
        /// both fall back to the plain text filter.
        /// </summary>
        [Theory]
        [InlineData("a.DOCX", FileProcessingOptions.MSWordFilter)]
        [InlineData("page.htm", FileProcessingOptions.HTMLFilter)]
        [InlineData("drawing.vdx", FileProcessingOptions.MSVisioFilter)]
        [InlineData("noextension", FileProcessingOptions.PlainTextFilter)]
        [InlineData("a.unknown", FileProcessingOptions.PlainTextFilter)]
        public void SuggestFilterChoosesByExtension(string name, int filter)
        {
            Assert.Equal(filter, FileProcessingOptions.SuggestFilter(name));
        }

        [Fact]
        public void ProjectFileFiltersSurviveAnXmlRoundTrip()
        {
            // The constructor argument becomes FilterId. XMLEncodingDeclaration is never set, so
            // it must come back as an empty string, not null.
            var filter = new ProjectFileFilter(2) { TemplateId = 5, SegmentationParagraph = true, XMLInputEncoding = "UTF-16", Extensions = "xml" };

            var loaded = new ProjectFileFilter();
            loaded.LoadFromXml(filter.SerializeToXml());
            Assert.Equal(2, loaded.FilterId);
            Assert.Equal(5, loaded.TemplateId);
            Assert.True(loaded.SegmentationParagraph);
            Assert.Equal("UTF-16", loaded.XMLInputEncoding);
            Assert.Equal("", loaded.XMLEncodingDeclaration);
            Assert.Equal("xml", loaded.Extensions);

            var word = new ProjectFileFilter();
            // 11 is the id MapExtesionToFilter gives for .DOC, so this checks that a Word-specific
            // option survives the round trip.
            word.LoadFromXml(new ProjectFileFilter(11) { MSWordExtractComments = true }.SerializeToXml());
            Assert.True(word.MSWordExtractComments);
        }

        [Fact]
        public void ProjectFileFiltersReadTheLegacyProcessingSettings()
        {
            // Loading FileProcessingOptions XML into a ProjectFileFilter converts the legacy
            // filter into a filter id. The Excel filter becomes 4, and ExcelSegParagraph becomes
            // SegmentationParagraph.
            var legacy = new FileProcessingOptions { ActiveFilter = FileProcessingOptions.MSExcelFilter, ExcelSegParagraph = true };

            var filter = new ProjectFileFilter();
            filter.LoadFromXml(legacy.SerializeToXml());

            Assert.Equal(4, filter.FilterId);
            Assert.True(filter.SegmentationParagraph);

            // The same instance is reused, so each load must overwrite FilterId rather than keep
            // the earlier value; the plain text filter maps to 12.
            filter.LoadFromXml(new FileProcessingOptions { ActiveFilter = FileProcessingOptions.PlainTextFilter }.SerializeToXml());
            Assert.Equal(12, filter.FilterId);

            // An unrecognised child element gives filter id -1, the same value MapExtesionToFilter
            // returns for unknown extensions.
            filter.LoadFromXml("<processing><unknown/></processing>");
            Assert.Equal(-1, filter.FilterId);
        }

        [Fact]
        public void ExtensionsMapToFilters()
        {
            // A leading dot and upper case are both accepted.
            Assert.Equal(11, ProjectFileFilter.MapExtesionToFilter(".DOC"));
            Assert.Equal(7, ProjectFileFilter.MapExtesionToFilter("xhtml"));
            Assert.Equal(-1, ProjectFileFilter.MapExtesionToFilter("exe"));
            // Every extension listed as supported must map to a real filter, so adding an
            // extension to one list but not the other fails here.
            Assert.All(ProjectFileFilter.SupportedExtensions(), e => Assert.NotEqual(-1, ProjectFileFilter.MapExtesionToFilter(e)));
        }

        [Fact]
        public void ExtendedOptionsKeepTheirSegmentationExceptions()
        {
            var options = new ExtendedFileProcessingOptions { FilterSpecificXml = "<custom a=\"1\"/>" };
            options.SRXExceptions.Add("e.g.");
            string xml = options.SerializeToXml();

            // The filter-specific XML is embedded as the first child of options, written with a
            // space before />, and is followed by the exceptions list.
            Assert.Equal("<options><custom a=\"1\" /><srx-exceptions><exception>e.g.</exception></srx-exceptions></options>", xml);
            Assert.Equal(new[] { "e.g." }, new ExtendedFileProcessingOptions(xml).SRXExceptions);
            // Serialising, parsing and serialising again must give identical text.
            Assert.Equal(xml, new ExtendedFileProcessingOptions(xml).SerializeToXml());
            // Whitespace-only input yields an empty exceptions list instead of an error.
            Assert.Empty(new ExtendedFileProcessingOptions(" ").SRXExceptions);
        }

        [Fact]
        public void PreprocessingNotesCountPicturesAndRankSeverity()
        {
            var notes = new ProjectFilePreprocessingProperties();
            // The expected count of 5 is 3 + 2 from the items coded 1 and 2001. The item without a
            // code and the one whose text "x" is not a number add nothing.
            notes.ParseXml("<info><item code=\"1\">3</item><item code=\"2001\">2</item><item>no code</item><item code=\"1501\">x</item></info>");

            Assert.Equal(5, notes.Pictures);
            Assert.Equal(ProjectFilePreprocessingProperties.PropertiesSeverity.Warning, notes.Severity);
            // ContainsCode is true when any of the given codes is present: 7 is absent but 2001 is
            // there.
            Assert.True(notes.ContainsCode(7, 2001));
            Assert.False(notes.ContainsCode(7));
            var stream = new MemoryStream();
            // A BinaryFormatter round trip checks that the type stays serialisable and keeps its
            // picture count.
            new BinaryFormatter().Serialize(stream, notes);
            stream.Position = 0;
            Assert.Equal(5, ((ProjectFilePreprocessingProperties)new BinaryFormatter().Deserialize(stream)).Pictures);

            // Re-parsing replaces the earlier notes. A lone item with a non-numeric code leaves no
            // properties, and severity drops back to None.
            notes.ParseXml("<info><item code=\"x\"/></info>");
            Assert.False(notes.HasProperties);
            Assert.Equal(ProjectFilePreprocessingProperties.PropertiesSeverity.None, notes.Severity);
        }

        [Fact]
        public void ItsRulesMergeAttributesByName()
        {
            var reader = XmlReader.Create(new StringReader("<p translate=\"no\" class=\"a\"/>"));
            reader.MoveToContent();
            // The rule is read from the reader's current element, so MoveToContent must come first
            // to move onto the p element.
            var rule = new ItsXmlElement(reader);
            rule.AddAttribute("class", "b");
            // Values added under an existing attribute name join that attribute, listed in braces
            // in the order they were added.
            Assert.Equal("p[translate{no}, class{a, b}]", rule.ToString());

            var other = new ItsXmlElement { Tag = "p", Attributes = new System.Collections.Generic.List<ItsXmlAttribute> { new ItsXmlAttribute("class", "c") } };
            // Merging adds the other rule's values to the attribute with the same name.
            rule.Merge(other);
            Assert.Equal("p[translate{no}, class{a, b, c}]", rule.ToString());

            var plain = new ItsXmlElement { Translate = false, External = false };
            // Merge also takes over the other rule's Translate value, which turns it off here.
            rule.Merge(plain);
            Assert.False(rule.Translate);
        }
    }
}
