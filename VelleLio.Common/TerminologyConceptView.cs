/*
 * Wraps a TerminologyConcept for display, passing Id, Domain, Description and Terms through to it,
 * and builds one text line from the texts of all its terms.
 */
using System;
using System.Collections.Generic;

namespace VelleLio.Common
{
    [Serializable]
    public class TerminologyConceptView
    {
        private TerminologyTerm term;

        public string Text
        {
            get
            {
                string text = "";
                // Every term's text is followed by ", ", the last one included, so terms "a" and
                // "b" give "a, b, " and no terms give "".
                foreach (TerminologyTerm t in Terms)
                    text += t.Text + ", ";
                return text;
            }
        }
        private TerminologyConcept concept;

        public long Id
        {
            get { return concept.Id; }
        }

        public long Domain
        {
            get { return concept.Domain; }
            // Setters write straight into the wrapped concept, so the change shows on that concept
            // object.
            set { concept.Domain = value; }
        }

        public TerminologyConcept Concept
        {
            get { return concept; }
        }

        public string Descripton
        {
            get { return concept.Description; }
            set { concept.Description = value; }
        }

        public List<TerminologyTerm> Terms
        {
            get { return concept.Terms; }
        }

        public TerminologyConceptView(TerminologyConcept concept, TerminologyTerm represtingTerm)
        {
            this.term = represtingTerm;
            this.concept = concept;
        }


    }
}
