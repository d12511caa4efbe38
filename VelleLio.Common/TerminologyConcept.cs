using System;
using System.Collections.Generic;

namespace VelleLio.Common
{
    /// <summary>
    /// A concept of a terminology repository with its terms in every language.
    /// </summary>
    [Serializable]
    public class TerminologyConcept
    {
        public long Id { get; set; }
        public long Domain { get; set; }
        public string Description { get; set; }
        public List<TerminologyTerm> Terms { get; set; }

        public TerminologyConcept()
        {
            Terms = new List<TerminologyTerm>();
        }
    }
}
