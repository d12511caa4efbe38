/*
 * Checks how a TerminologyTerm is filled from a single data row and how it tracks later edits, and
 * how TerminologyConceptView exposes a concept through one of its terms. Term() builds a fresh
 * term for every call, so edits made in one test never reach another.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static VelleLio.Common.Tests.Rows;

namespace VelleLio.Common.Tests
{
    public class TerminologyTests
    {
        /// <summary>
        /// A time of Local kind, so the tests can check that the term converts it to UTC.
        /// </summary>
        static readonly DateTime Local = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Local);

        static TerminologyTerm Term()
        {
            // TMODIFIER and TMODIFIED are given types instead of values, and the test expects
            // ModifiedUtc and ModifierName to read back as null.
            return new TerminologyTerm(Row("TID", 1L, "TTEXT", "house", "TCID", 2L, "TLANGID", 39L, "TCREATOR", 3L, "TCREATED", Local, "TCREATORLNAME", "Novak", "TCREATORFNAME", "Ana",
                "TMODIFIER", typeof(long), "TMODIFIED", typeof(DateTime), "TMODIFIERLNAME", "", "TMODIFIERFNAME", "", "TICREVIEWER", 4L, "TICREVIEWED", Local,
                "TICREVIEWERLNAME", "Kos", "TICREVIEWERFNAME", "Eva", "TORIGIN", 1L, "TLANGCODE", "en", "TDEFAULT", 1, "TUSAGE", "", "TNOTES", "", "TCONTEXT", "", "TSHORT", "",
                "PROHIBITED", 1));
        }

        [Fact]
        public void ALoadedTermReportsTheChangesMadeToIt()
        {
            TerminologyTerm term = Term();
            Assert.Equal("1 - house, en", term.ToString());
            Assert.Equal(Local.ToUniversalTime(), term.CreatedUtc);
            Assert.Null(term.ModifiedUtc);
            Assert.Null(term.ModifierName);
            // Names read last name, then first name.
            Assert.Equal("Kos Eva", term.ReviewerName);
            Assert.True(term.AcceptedByReviewer);
            Assert.True(term.DefaultTerm);
            Assert.True(term.Prohibited);
            Assert.False(term.IsChanged);

            var changed = new List<string>();
            term.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // Assigning the value the term already has is not a change and raises no event.
            term.Text = "house";
            Assert.False(term.IsChanged);
            term.Text = "home";
            term.Modified = Local;
            term.ReviewedUtc = null;
            Assert.True(term.IsChanged);
            // Setting Modified raises the event under ModifiedUtc. Clearing ReviewedUtc also makes
            // AcceptedByReviewer false.
            Assert.Equal(new[] { "Text", "ModifiedUtc", "ReviewedUtc" }, changed);
            Assert.Equal(Local.ToUniversalTime(), term.ModifiedUtc);
            Assert.False(term.AcceptedByReviewer);
        }

        [Fact]
        public void AConceptIsViewedThroughItsTerms()
        {
            TerminologyTerm term = Term();
            var concept = new TerminologyConcept { Id = 2, Domain = 3, Description = "Building" };
            concept.Terms.Add(term);
            concept.Terms.Add(new TerminologyTerm { Text = "Haus" });
            var view = new TerminologyConceptView(concept, term);

            // Each term's text is followed by ", ", which leaves a trailing separator; a concept
            // with no terms gives an empty string.
            Assert.Equal("house, Haus, ", view.Text);
            Assert.Equal(2L, view.Id);
            Assert.Equal("Building", view.Descripton);
            // The view writes straight through to the concept instead of keeping its own copy.
            view.Domain = 5;
            view.Descripton = "Dwelling";
            Assert.Equal(5L, concept.Domain);
            Assert.Equal("Dwelling", concept.Description);
            Assert.Same(concept.Terms, view.Terms);
            Assert.Equal("", new TerminologyConceptView(new TerminologyConcept(), null).Text);
        }
    }
}
