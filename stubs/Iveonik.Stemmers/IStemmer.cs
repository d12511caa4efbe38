// Replacement of the outside stemming library (namespace Iveonik.Stemmers), which no package
// registry serves: each stemmer hands the word to the Snowball stemmer of Lucene.Net.Analysis.Common.
namespace Iveonik.Stemmers
{
    /// <summary>
    /// Reduces a word to its stem.
    /// </summary>
    public interface IStemmer
    {
        string Stem(string s);
    }
}
