// Replacement of the outside stemming library (namespace Iveonik.Stemmers), which no package
// registry serves: each stemmer hands the word to the Snowball stemmer of Lucene.Net.Analysis.Common.
using Lucene.Net.Tartarus.Snowball;
using Ext = Lucene.Net.Tartarus.Snowball.Ext;

namespace Iveonik.Stemmers
{
    /// <summary>
    /// Stems a word with a Snowball program. The word is lowercased first, as the Snowball
    /// algorithms expect, so "Cars" and "cars" share a stem.
    /// </summary>
    public abstract class SnowballStemmer : IStemmer
    {
        private readonly SnowballProgram program;

        protected SnowballStemmer(SnowballProgram program)
        {
            this.program = program;
        }

        public string Stem(string s)
        {
            lock (program)
            {
                program.SetCurrent(s.ToLowerInvariant());
                program.Stem();
                return program.Current;
            }
        }
    }

    /// <summary>
    /// Czech has no Snowball program; Lucene's light Czech stemmer does the work.
    /// </summary>
    public class CzechStemmer : IStemmer
    {
        private readonly Lucene.Net.Analysis.Cz.CzechStemmer stemmer = new Lucene.Net.Analysis.Cz.CzechStemmer();

        public string Stem(string s)
        {
            char[] word = s.ToLowerInvariant().ToCharArray();
            return new string(word, 0, stemmer.Stem(word, word.Length));
        }
    }

    public class DanishStemmer : SnowballStemmer { public DanishStemmer() : base(new Ext.DanishStemmer()) { } }

    public class DutchStemmer : SnowballStemmer { public DutchStemmer() : base(new Ext.DutchStemmer()) { } }

    public class EnglishStemmer : SnowballStemmer { public EnglishStemmer() : base(new Ext.EnglishStemmer()) { } }

    public class FinnishStemmer : SnowballStemmer { public FinnishStemmer() : base(new Ext.FinnishStemmer()) { } }

    public class FrenchStemmer : SnowballStemmer { public FrenchStemmer() : base(new Ext.FrenchStemmer()) { } }

    public class GermanStemmer : SnowballStemmer { public GermanStemmer() : base(new Ext.GermanStemmer()) { } }

    public class HungarianStemmer : SnowballStemmer { public HungarianStemmer() : base(new Ext.HungarianStemmer()) { } }

    public class ItalianStemmer : SnowballStemmer { public ItalianStemmer() : base(new Ext.ItalianStemmer()) { } }

    public class NorwegianStemmer : SnowballStemmer { public NorwegianStemmer() : base(new Ext.NorwegianStemmer()) { } }

    public class PortugalStemmer : SnowballStemmer { public PortugalStemmer() : base(new Ext.PortugueseStemmer()) { } }

    public class RomanianStemmer : SnowballStemmer { public RomanianStemmer() : base(new Ext.RomanianStemmer()) { } }

    public class RussianStemmer : SnowballStemmer { public RussianStemmer() : base(new Ext.RussianStemmer()) { } }

    public class SpanishStemmer : SnowballStemmer { public SpanishStemmer() : base(new Ext.SpanishStemmer()) { } }
}
