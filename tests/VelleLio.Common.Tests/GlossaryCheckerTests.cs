/*
 * Exercises GlossaryChecker, which reduces a text and its terms to stems and reports the terms
 * whose stems occur in the text. GetChecker returns a stemming checker for a language id, or null
 * when there is none. GetCheckerOrPseudoChecker then falls back to matching by word prefixes.
 * Found terms are returned in the order of the term list.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class GlossaryCheckerTests
    {
        [Fact]
        public void TermsAreFoundInATextByTheirStems()
        {
            GlossaryChecker english = GlossaryChecker.GetChecker(39);

            Assert.Equal(new[] { "run", "dog" }, english.GetStemsFromText("Running, dogs!"));
            // A multi-word term is found only when its stems appear together in the term's order,
            // so "car race" is not found in "racing cars".
            Assert.Equal(new List<string> { "racing car", "Oscar" },
                english.TermsInText("Oscar drives racing cars", new List<string> { "racing car", "car race", "Oscar" }));

            GlossaryChecker german = GlossaryChecker.GetChecker(53);
            // The inflected plural matches Haus, but the compound Hausarzt is not found.
            Assert.Equal(new List<string> { "Haus" }, german.TermsInText("Die Häuser sind alt", new List<string> { "Haus", "Hausarzt" }));
        }

        [Fact]
        public void AStemmedTermMatchesOnlyWholeWords()
        {
            GlossaryChecker english = GlossaryChecker.GetChecker(40);

            // Stems are compared word by word, so car is found neither inside Oscar nor inside
            // cartoons.
            Assert.Empty(english.TermsInText("Oscar won", new List<string> { "car" }));
            Assert.Empty(english.TermsInText("cartoons", new List<string> { "car" }));
        }

        [Fact]
        public void TermsAreReadFromTheRowsATableFilterSelects()
        {
            var terms = Table("TERM", "car", "LANG", "en");
            Add(terms, "TERM", "boat");
            Add(terms, "TERM", "ship", "LANG", "de");
            Add(terms, "TERM", typeof(string));

            GlossaryChecker english = GlossaryChecker.GetChecker(41);
            // With the filter, only rows with LANG en are searched. Without it every row is
            // searched, and the row whose TERM is null yields nothing, so the result holds exactly
            // three terms.
            Assert.Equal(new List<string> { "car", "boat" }, english.TermsInText("cars and boats and ships", terms, "TERM", "LANG = 'en'"));
            Assert.Equal(new[] { "boat", "car", "ship" }, english.TermsInText("cars and boats and ships", terms, "TERM").OrderBy(t => t).ToArray());
        }

        [Fact]
        public void LanguagesWithoutAStemmerFallBackToWordPrefixes()
        {
            Assert.Null(GlossaryChecker.GetChecker(999));
            GlossaryChecker prefixes = GlossaryChecker.GetCheckerOrPseudoChecker(999);

            // The fallback cuts the long word to a lowercase prefix and leaves the short words as
            // written. Translations and checked still match "translation check" by prefix.
            Assert.Equal(new[] { "translati", "are", "Of" }, prefixes.GetStemsFromText("Translations are Of"));
            Assert.Equal(new List<string> { "translation check" },
                prefixes.TermsInText("Translations are checked", new List<string> { "translation check", "boat" }));
        }

        [Theory]
        [InlineData(35L, "hrady", "hrad")]
        [InlineData(36L, "hundene", "hund")]
        [InlineData(37L, "huizen", "huiz")]
        [InlineData(46L, "taloissa", "talo")]
        [InlineData(47L, "maisons", "maison")]
        [InlineData(66L, "házakban", "ház")]
        [InlineData(71L, "case", "cas")]
        [InlineData(89L, "husene", "hus")]
        [InlineData(93L, "casas", "cas")]
        [InlineData(96L, "casele", "cas")]
        [InlineData(97L, "домами", "дом")]
        [InlineData(123L, "casas", "cas")]
        public void EachLanguageGetsItsStemmer(long language, string word, string stem)
        {
            // Each language id gets its own stemmer; ids 93 and 123 both reduce casas to cas.
            Assert.Equal(stem, GlossaryChecker.GetChecker(language).GetStemFromWord(word));
        }
    }
}
