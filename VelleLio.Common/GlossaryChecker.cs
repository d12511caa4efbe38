/*
 * Finds which glossary terms occur in a text by reducing both the text and each term to word stems
 * and comparing them. A factory maps a numeric language code to a checker that holds a
 * language-specific stemmer from Iveonik.Stemmers, or to a checker with no stemmer that cuts words
 * down to about three quarters of their length. The text and every term are split into runs of
 * word characters and stemmed by the same method, so both sides are reduced alike. Terms can come
 * from a list or from a string column of a DataTable. With a stemmer, a term matches only as a
 * contiguous run of whole stems; without one, each of its stems just has to overlap some text
 * stem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Iveonik.Stemmers;
using System.Text.RegularExpressions;
using System.Linq;

namespace VelleLio.Common
{
    public class GlossaryChecker
    {
        /// <summary>
        /// Several codes share one stemmer, and any code not listed returns null, so callers must
        /// check the result or use GetCheckerOrPseudoChecker instead.
        /// </summary>
        public static GlossaryChecker GetChecker(long lang)
        {
            GlossaryChecker retValue = null;
            switch (lang)
            {
                case 35:
                    retValue = new GlossaryChecker(new CzechStemmer());
                    break;
                case 36:
                    retValue = new GlossaryChecker(new DanishStemmer());
                    break;
                case 37:
                case 38:
                    retValue = new GlossaryChecker(new DutchStemmer());
                    break;
                case 39:
                case 40:
                case 41:
                    retValue = new GlossaryChecker(new EnglishStemmer());
                    break;
                case 46: //fi
                    retValue = new GlossaryChecker(new FinnishStemmer());
                    break;
                case 47:
                case 48:
                case 49:
                case 50:
                    retValue = new GlossaryChecker(new FrenchStemmer());
                    break;
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                    retValue = new GlossaryChecker(new GermanStemmer());
                    break;
                case 66:
                    retValue = new GlossaryChecker(new HungarianStemmer());
                    break;
                case 71:
                    retValue = new GlossaryChecker(new ItalianStemmer());
                    break;
                case 89:
                    retValue = new GlossaryChecker(new NorwegianStemmer());
                    break;
                case 93:
                case 94:
                    retValue = new GlossaryChecker(new PortugalStemmer());
                    break;
                case 96:
                    retValue = new GlossaryChecker(new RomanianStemmer());
                    break;
                case 97:
                    retValue = new GlossaryChecker(new RussianStemmer());
                    break;
                case 104:
                case 105:
                case 106:
                case 107:
                case 108:
                case 109:
                case 110:
                case 111:
                case 112:
                case 113:
                case 114:
                case 115:
                case 116:
                case 117:
                case 118:
                case 119:
                case 120:
                case 121:
                case 122:
                case 123:
                    retValue = new GlossaryChecker(new SpanishStemmer());
                    break;
                default:
                    retValue = null;
                    break;
            }
            return retValue;
        }

        /// <summary>
        /// Returns the checker for the locale, or a checker without a stemmer if for the locale no stemmer is available.
        /// </summary>
        public static GlossaryChecker GetCheckerOrPseudoChecker(long lang)
        {
            GlossaryChecker retValue = GetChecker(lang);
            if ( retValue == null)
                retValue = new GlossaryChecker(null);
            return retValue;
        }

        /// <summary>
        /// Null selects both the truncation fallback in GetStemFromWord and the looser substring
        /// matching in TermsInText.
        /// </summary>
        private IStemmer stemmer = null;

        /// <summary>
        /// Private, so checkers are only built through the two factory methods.
        /// </summary>
        private GlossaryChecker(IStemmer stemmer)
        {
            this.stemmer = stemmer;
        }

        /// <summary>
        /// Without a stemmer the word keeps its first ceil(75%) characters, lowercased: "Houses"
        /// (6) keeps ceil(4.5) = 5, giving "house". Words of one or two characters give a count of
        /// 2 or less and come back unchanged and not lowercased, while a three-character word keeps
        /// all 3 and is only lowercased.
        /// </summary>
        public string GetStemFromWord(string word)
        {
            if ( this.stemmer != null )
                return stemmer.Stem(word);
            else
            {
                int iLength = (int)Math.Ceiling(word.Length * 0.75);
                if ( iLength <= 2 )
                    return word;
                else
                    return word.Substring(0, iLength).ToLower();
            }
        }

        /// <summary>
        /// Each maximal run of characters matching the regex \w becomes one stem, so spaces and
        /// punctuation only separate words and are dropped; text with no word characters gives an
        /// empty list.
        /// </summary>
        public List<string> GetStemsFromText ( string text )
        {
            List<string> retValue = new List<string>();
            for (Match m = Regex.Match(text, @"(\w)+"); m.Success; m = m.NextMatch())
            {
                retValue.Add(this.GetStemFromWord(m.Value));
            }
            return retValue;
        }

        /// <summary>
        /// The condition is passed to DataTable.Select; rows whose term column is DBNull are
        /// skipped, and any other non-string value makes the cast throw.
        /// </summary>
        public List<string> TermsInText(string text, DataTable dtTerms, string termsColumn, string condition)
        {
            List<string> retList = new List<string>();
            foreach (DataRow r in dtTerms.Select(condition))
            {
                if (System.DBNull.Value.Equals(r[termsColumn]))
                    continue;
                retList.Add((string)r[termsColumn]);
            }
            return this.TermsInText(text, retList);
        }

        public List<string> TermsInText(string text, DataTable dtTerms, string termsColumn)
        {
            // An empty filter makes Select return every row.
            return this.TermsInText(text, dtTerms, termsColumn, "");
        }

        /// <summary>
        /// Matching terms are returned in input order, and a term listed twice is returned twice.
        /// </summary>
        public List<string> TermsInText(string text, List<string> terms)
        {
            List<string> retList = new List<string>();
            
            // fallback if no stemming is performed
            if (this.stemmer == null)
            {
                // A term part counts as found if some text stem contains it or it contains some
                // text stem, and the order of parts does not matter. Example: text "Houses" stems
                // to "house", term "house" stems to "hous", which "house" contains.
                List<string> stemmedTextParts = this.GetStemsFromText(text);
                foreach (string term in terms)
                {
                    List<string> stemmedTermParts = this.GetStemsFromText(term);
                    List<string> matchingTerms = new List<string>();
                    foreach (string stemmedTermPart in stemmedTermParts)
                    {
                        if (stemmedTextParts.Any(s => s.IndexOf(stemmedTermPart) >= 0))
                            matchingTerms.Add(stemmedTermPart);
                    }
                    // This reverse pass lets a term stem longer than a text stem still match when
                    // it contains that stem.
                    foreach (string stem in stemmedTextParts)
                    {
                        foreach (string t in stemmedTermParts.Where(t => t.IndexOf(stem) >= 0))
                            matchingTerms.Add(t);
                    }
                    // every part of the term must have matched
                    if (stemmedTermParts.Except(matchingTerms).Count() > 0)
                        continue;

                    // A term with no word characters has no parts, so Except is empty and such a
                    // term is always added.
                    retList.Add(term);
                }
            }
            else
            {
                List<string> stemmedTextParts = this.GetStemsFromText(text);
                // The spaces around the words bound every word, so a term stem is matched only as
                // whole words: " hous " is not found in " housing ", nor " car " in " oscar ".
                string stemmedText = " " + string.Join(" ", stemmedTextParts.ToArray()) + " ";

                foreach (string term in terms)
                {
                    List<string> stemmedTermParts = this.GetStemsFromText(term);
                    string stemmedTerm = " " + string.Join(" ", stemmedTermParts.ToArray()) + " ";
                    // Because stems are joined in order, a multi-word term matches only where its
                    // stems appear consecutively and in the same order in the text.
                    if (stemmedText.IndexOf(stemmedTerm) >= 0)
                        retList.Add(term);
                }
            }
            return retList;
        }
    }

}
