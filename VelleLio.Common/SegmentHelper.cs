/*
 * Turns XLIFF-style segments containing bpt, ept and ph inline tags into HTML in which each tag is
 * shown as a numbered image. It also checks a translated segment against its source for tag,
 * spacing, number and length problems. Initilize must run first: it fills three static tables of
 * 30 pre-rendered img strings from a ResourceManager and keeps blank images on which
 * GetTagRepresentation draws numbers above 30. ExtractSegmentTags is the shared parser, and
 * GetMissingTags, Validate and the two HTML builders all compare or lay out the SegmentTag lists
 * it returns. Validate records its findings on a SegmentValidationResult, whose setters count
 * errors and warnings, while the remaining methods are string helpers for entities, tag stripping,
 * state code mapping and carrying numbers into a translation proposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.IO;
using System.Resources;

namespace VelleLio.Common
{
    public class SegmentHelper
    {
        /// <summary>
        /// Pre-built img elements for tag numbers 1 to 30, stored at index number minus one; m_epts
        /// and m_phs hold the same for end tags and placeholders.
        /// </summary>
        static string[] m_bpts;
        static string[] m_epts;
        static string[] m_phs;
        /// <summary>
        /// Blank images that GetTagRepresentation copies and draws on for tag numbers above 30.
        /// </summary>
        static Bitmap m_emptyBpt;
        static Bitmap m_emptyEpt;
        static Bitmap m_emptyPh;
        /// <summary>
        /// Set at the end of Initilize so later calls return at once; all of this static state is
        /// shared by every caller.
        /// </summary>
        static bool m_initialized = false;

        #region Public functions

        /// <summary>
        /// Expects resources named bpt1 to bpt30, ept1 to ept30, ph1 to ph30, and bptempty,
        /// eptempty and phempty. Each numbered image is saved as PNG and embedded as base64 inside
        /// an img element whose id is the resource name, so bpt7 ends up in m_bpts[6] with id bpt7.
        /// </summary>
        public static void Initilize(ResourceManager rm)
        {
            if (m_initialized) return;

            m_bpts = new string[30];
            for (int i = 1; i <= 30; i++)
                using (MemoryStream ms = new MemoryStream())
                {
                    Bitmap bpt = (Bitmap)rm.GetObject("bpt" + i);
                    bpt.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    m_bpts[i - 1] = String.Format("<img src=\"data:image/bmp;base64,{0}\" id=\"bpt{1}\"/>", Convert.ToBase64String(ms.ToArray()), i);
                }

            m_epts = new string[30];
            for (int i = 1; i <= 30; i++)
                using (MemoryStream ms = new MemoryStream())
                {
                    Bitmap ept = (Bitmap)rm.GetObject("ept" + i);
                    ept.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    m_epts[i - 1] = String.Format("<img src=\"data:image/bmp;base64,{0}\" id=\"ept{1}\" />", Convert.ToBase64String(ms.ToArray()), i);
                }

            m_phs = new string[30];
            for (int i = 1; i <= 30; i++)
                using (MemoryStream ms = new MemoryStream())
                {
                    Bitmap ph = (Bitmap)rm.GetObject("ph" + i);
                    ph.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    m_phs[i - 1] = String.Format("<img src=\"data:image/bmp;base64,{0}\" id=\"ph{1}\" />", Convert.ToBase64String(ms.ToArray()), i);
                }

            m_emptyBpt = (Bitmap)rm.GetObject("bptempty");
            m_emptyEpt = (Bitmap)rm.GetObject("eptempty");
            m_emptyPh = (Bitmap)rm.GetObject("phempty");
            // Set only after every table is filled, so an exception partway through leaves the
            // flag false and the next call rebuilds everything.
            m_initialized = true;
        }

        /// <summary>
        /// Numbers 1 to 30 come from the cached tables, so Initilize must have run first. Larger
        /// numbers get a fresh copy of a blank image with the number drawn on it, encoded the same
        /// way. Number must be at least 1, since smaller values index before the start of the
        /// arrays.
        /// </summary>
        public static string GetTagRepresentation(SegmentTag.SegmentTagType type, int number)
        {
            if (number <= 30)
            {
                switch (type)
                {
                    case SegmentTag.SegmentTagType.FormatStart:
                        return m_bpts[number - 1];
                    case SegmentTag.SegmentTagType.FormatEnd:
                        return m_epts[number - 1];
                    case SegmentTag.SegmentTagType.PlaceHolder:
                        return m_phs[number - 1];
                }
            }
            else
            {
                Bitmap bmp;
                string sType = "";

                switch (type)
                {
                    case SegmentTag.SegmentTagType.FormatStart:
                        // Drawing on a copy keeps the cached blank untouched for later calls.
                        bmp = new Bitmap(m_emptyBpt);
                        sType = "bpt";
                        break;
                    case SegmentTag.SegmentTagType.FormatEnd:
                        bmp = new Bitmap(m_emptyEpt);
                        sType = "ept";
                        break;
                    // Any type other than start or end falls through to the placeholder blank.
                    default:
                        bmp = new Bitmap(m_emptyPh);
                        sType = "ph";
                        break;
                }

                using (Graphics gr = Graphics.FromImage(bmp))
                using (System.Drawing.Font f = new Font("Microsoft Sans Serif", 8F))
                using (StringFormat sf = new StringFormat())
                using (SolidBrush brush = new System.Drawing.SolidBrush(Color.Black))
                {
                    gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                    
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    
                    // For example, number 42 is drawn as the text "42", centred in the top-left 24
                    // by 12 pixel box of the copy.
                    gr.DrawString(number.ToString(),
                        f, brush,
                        new RectangleF(0, 0, 24, 12), sf);
                }

                string ret;

                using (bmp)
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    // The id joins the type prefix and the number, for example ph42.
                    ret = String.Format("<img src=\"data:image/bmp;base64,{0}\" id=\"{2}{1}\"/>",
                    Convert.ToBase64String(ms.ToArray()), number, sType);
                }

                return ret;
            }

            // Reached only for numbers up to 30 whose type is none of the three handled cases.
            return "";
        }

        /// <summary>
        /// Returns the list of missing tags in target segment
        /// </summary>
        /// <param name="referenceSegment"></param>
        /// <param name="targetSegment"></param>
        /// <returns></returns>
        static public List<SegmentTag> GetMissingTags(string referenceSegment, string targetSegment)
        {
            List<SegmentTag> sourceTags = ExtractSegmentTags(referenceSegment);
            List<SegmentTag> targetTags = ExtractSegmentTags(targetSegment);
            List<SegmentTag> missingTags = new List<SegmentTag>(); 

            // If the target text does not contain any number of ammount of the tag 
            // is missing
            foreach (SegmentTag st in sourceTags)
            {
                // A source tag counts as missing when no target tag is logically equal to it. The
                // second test keeps only the first source tag for each TagNumber, so a start and
                // end pair that share a number is reported once.
                if (targetTags.Count(v => st.EqualLogically(v)) == 0 &&
                    missingTags.Count(m => m.TagNumber == st.TagNumber) == 0)
                {
                    missingTags.Add(st);
                }
            }

            return missingTags;
        }

        /// <summary>
        /// Runs every check on one segment pair and returns the flags, and the result's setters
        /// turn each true flag into an error or a warning. States below translated skip all checks
        /// and are returned as validated.
        /// </summary>
        static public SegmentValidationResult Validate(string referenceSegment, string validatedSegment, long segmentState, int? maxLength)
        {
            SegmentValidationResult result = new SegmentValidationResult();

            // Skip the checks if the segment has not been translated yet

            if (segmentState < Constants.SegmentState_Translated)
            {
                result.Validated = true;
                // For example, a not-translated segment that already holds text comes back
                // validated, with one warning from Draft.
                if (segmentState == Constants.SegmentState_NotTranslated && !String.IsNullOrEmpty(validatedSegment)) result.Draft = true;
                return result;
            }

            List<SegmentTag> sourceTags = ExtractSegmentTags(referenceSegment);
            List<SegmentTag> targetTags = ExtractSegmentTags(validatedSegment);

            // If the target text does not contain any number of ammount of the tag 
            // is different
            foreach (SegmentTag st in targetTags)
            {
                // Checks run in both directions: a target tag absent from the source sets
                // DifferentTags, and a source tag absent from the target sets MissingTags. Each
                // loop stops at its first hit.
                if (sourceTags.Count(v => st.EqualLogically(v)) == 0)
                {
                    result.DifferentTags = true;
                    break;
                }
            }

            // If the target text does not contain any number of ammount of the tag is missing

            foreach (SegmentTag st in sourceTags)
            {
                if (targetTags.Count(v => st.EqualLogically(v)) == 0)
                {
                    result.MissingTags = true;
                    break;
                }
            }

            // Check whether the closing tags are in correct order

            foreach (SegmentTag et in targetTags.Where(v => v.TagType == SegmentTag.SegmentTagType.FormatEnd))
            {
                try
                {
                    // Single throws when an end tag has no start tag with the same number, or has
                    // more than one, and the empty catch then skips that end tag. For example, ept
                    // 1 at position 5 with bpt 1 at position 20 sets IncorrectTagOrder.
                    if (targetTags.Single(v => v.TagNumber == et.TagNumber && v.TagType == SegmentTag.SegmentTagType.FormatStart).PositionInText > et.PositionInText)
                    {
                        result.IncorrectTagOrder = true;
                        break;
                    }
                }
                catch
                {
                }
            }

            foreach (SegmentTag st in targetTags.Where(
                                        v => v.TagType == SegmentTag.SegmentTagType.FormatStart ||
                                             v.TagType == SegmentTag.SegmentTagType.PlaceHolder))
            {
                // Pairs each target start tag or placeholder with the first source tag that has
                // the same TagId; a different TagNumber suggests the tags were reordered. Target
                // tags with no source match are skipped.
                SegmentTag ost = sourceTags.FirstOrDefault(t => t.TagId == st.TagId);

                if (ost == null) continue;

                if (ost.TagNumber != st.TagNumber)
                {
                    result.PossibleIncorrectTagOrer = true;
                    break;
                }
            }

            // Check whether tags not nested in the reference segment
            // are not nested also in the validated segment

            List<long> stack = new List<long>();

            // Start tags push their TagId, and each end tag must close the innermost open one. An
            // end with nothing open, or one closing any tag other than the innermost, sets the
            // flag. For example, ids 1 and 2 opened and then an end with id 1 sets it, because 2
            // is still innermost.
            foreach (SegmentTag st in targetTags.Where(
                                      v => v.TagType == SegmentTag.SegmentTagType.FormatStart ||
                                           v.TagType == SegmentTag.SegmentTagType.FormatEnd))
            {
                if (st.TagType == SegmentTag.SegmentTagType.FormatStart)
                    stack.Add(st.TagId);
                else
                {
                    if (stack.Count == 0)
                    {
                        result.PossibleIncorrectTagOrer = true;
                        break;
                    }

                    if (stack.Last() == st.TagId)
                        stack.RemoveAt(stack.Count - 1);
                    else
                    {
                        result.PossibleIncorrectTagOrer = true;
                        break;
                    }
                }
            }

            // Check whether there are different leading spaces

            Match m = Regex.Match(referenceSegment, @"^\s+", RegexOptions.Singleline);
            // The whole leading runs are compared as strings, so a single space against a tab or
            // two spaces also counts as different.
            string s1 = m.Success ? m.Value : "";

            m = Regex.Match(validatedSegment, @"^\s+", RegexOptions.Singleline);
            string s2 = m.Success ? m.Value : "";

            result.DifferentLeadingSpaces = s1 != s2;

            // Check whether there are different trailing spaces

            m = Regex.Match(referenceSegment, @"\s+$", RegexOptions.Singleline);
            s1 = m.Success ? m.Value : "";

            m = Regex.Match(validatedSegment, @"\s+$", RegexOptions.Singleline);
            s2 = m.Success ? m.Value : "";

            result.DifferentTrailingSpaces = s1 != s2;

            // Check whether there are different spaces around tags

            m = Regex.Match(referenceSegment, @"\s*(<[^<]+</[^>]+>)\s*");

            // Each tag element found in the source, with its surrounding whitespace, is looked up
            // in what remains of the target, and the whitespace on both sides is compared. For
            // example, source "a <ph>x</ph> b" against target "a<ph>x</ph> b" differs.
            s2 = validatedSegment;

            while (m.Success)
            {
                Match m2 = Regex.Match(s2, @"\s*" + Regex.Escape(m.Groups[1].Value) + @"\s*");
                if (m2.Success)
                    if (m2.Value != m.Value)
                    {
                        result.DifferentTagSpaces = true;
                        break;
                    }

                // Removing the matched span makes a repeated tag match its next occurrence. When
                // the target lacks the element, m2 has index and length zero, so nothing is
                // removed.
                s2 = s2.Remove(m2.Index, m2.Length);

                m = m.NextMatch();
            }

            // Check whether there are double spaces in the target

            result.HasDoubleSpaces = Regex.Match(validatedSegment, @"\s\s", RegexOptions.Singleline).Success;

            // Check whether the translation contains repeated words

            result.RepeatedWords = Regex.Match(" " + validatedSegment + " ", @"\s([^\s]+)\s+\1\s+", RegexOptions.Singleline).Success;

            // Check whether the translation contains not-matched numeric values
            List<string> sourceNumbers = new List<string>();
            // Digit runs are collected after tags are stripped, so numbers inside tag markup are
            // ignored. Except compares distinct values, so only the set of numbers matters: "1 1
            // 2" against "2 1" matches, but "3" against "30" does not.
            m = Regex.Match(RemoveXliffTags(referenceSegment), @"\d+");
            while (m.Success)
            {
                sourceNumbers.Add(m.Value);
                m = m.NextMatch();
            }
            List<string> targetNumbers = new List<string>();
            m = Regex.Match(RemoveXliffTags(validatedSegment), @"\d+");
            while (m.Success)
            {
                targetNumbers.Add(m.Value);
                m = m.NextMatch();
            }

            if (sourceNumbers.Except(targetNumbers).Count() > 0)
                result.NumericMismatch = true;

            if (targetNumbers.Except(sourceNumbers).Count() > 0)
                result.NumericMismatch = true;
            
            result.IsEmpty = String.IsNullOrEmpty(validatedSegment);
            // Length is counted with tags stripped, so tag markup does not use up maxLength; a
            // null maxLength skips the check.
            if (maxLength.HasValue)
                if (RemoveXliffTags(validatedSegment).Length > maxLength.Value)
                    result.MaxLengthExceeded = true;

            result.Validated = true;

            return result;
        }

        /// <summary>
        /// Finds, in text order, each ph, bpt or ept element whose closing name matches its opening
        /// one and that holds no further '&lt;' before its closing tag. Singleline lets the content
        /// span lines. Each SegmentTag receives the running counter and its match index as
        /// position.
        /// </summary>
        static public List<SegmentTag> ExtractSegmentTags(string segment)
        {
            List<SegmentTag> tagList = new List<SegmentTag>();

            Match m = Regex.Match(segment, @"<(ph|bpt|ept)[^<]*?</(\1)>", RegexOptions.Singleline);
            // The counter handed to each new tag starts at 1.
            int tagId = 1;

            while (m.Success)
            {
                SegmentTag st = new SegmentTag(m.Value, tagId, m.Index);

                try
                {
                    // The closing and the opening tag must have the same nummber
                    SegmentTag ss = tagList.SingleOrDefault(t => t.TagId == st.TagId);
                    // When an earlier tag already has this TagId, this tag reuses its TagNumber
                    // and the counter steps back, so the next tag gets the value this one would
                    // have taken. More than one earlier match makes SingleOrDefault throw, and the
                    // catch leaves the tag with its own number.
                    if (ss != null)
                    {
                        st.TagNumber = ss.TagNumber;
                        tagId--;
                    }
                }
                catch
                {
                }

                tagList.Add(st);

                m = m.NextMatch();
                tagId++;
            }

            return tagList;
        }

        static public string EncodeHtmlEntities(string text)
        {
            // The ampersand is replaced first so the ampersands added for < and > are not encoded
            // again.
            text = text.Replace("&", "&amp;");
            text = text.Replace("<", "&lt;");
            text = text.Replace(">", "&gt;");
            return text;
        }

        static public string DecodeHtmlEntites(string text)
        {
            text = text.Replace("&lt;", "<");
            text = text.Replace("&gt;", ">");
            // The ampersand is replaced last so "&amp;lt;" decodes to "&lt;" rather than to "<".
            text = text.Replace("&amp;", "&");
            return text;
        }

        static public string ClearHtmlTags(string html)
        {
            string strText = html;

            // Each tag or entity is overwritten with spaces of the same length, keeping positions
            // equal to those in the markup; "a&amp;b" becomes "a     b".
            for (Match m = Regex.Match(html, @"(<[^<]*>)|(&[^;]*;)"); m.Success; m = m.NextMatch())
            {
                // Removing and then inserting the same length keeps later match indexes valid,
                // since they refer to the unchanged html.
                string space = new string(' ', m.Length);
                strText = strText.Remove(m.Index, m.Length);
                strText = strText.Insert(m.Index, space);
            }

            return strText;
        }

        static public string RemoveXliffTags(string xliff)
        {
            // An element that contains a '<' before its closing tag does not match and is left in
            // place.
            xliff = Regex.Replace(xliff, "<bpt[^<]*</bpt>", "", RegexOptions.Singleline);
            xliff = Regex.Replace(xliff, "<ept[^<]*</ept>", "", RegexOptions.Singleline);
            xliff = Regex.Replace(xliff, "<ph[^<]*</ph>", "", RegexOptions.Singleline);
            
            return xliff;
        }

        static public string ReplaceXliffTags(string xliff, string replaceString)
        {
            // Each element becomes one copy of replaceString, so "a<ph>x</ph>b" with "#" gives
            // "a#b".
            xliff = Regex.Replace(xliff, "<bpt[^<]*</bpt>", replaceString, RegexOptions.Singleline);
            xliff = Regex.Replace(xliff, "<ept[^<]*</ept>", replaceString, RegexOptions.Singleline);
            xliff = Regex.Replace(xliff, "<ph[^<]*</ph>", replaceString, RegexOptions.Singleline);

            return xliff;
        }

        /// <summary>
        /// Walks the tags in position order, appending the text between them and then each tag's
        /// image element. In that text, spaces become a non-breaking space plus a zero-width space,
        /// and tabs become four non-breaking spaces; nothing else is encoded.
        /// </summary>
        static public string GetSourceAsHtml(string xliff)
        {
            List<SegmentTag> tagList = ExtractSegmentTags(xliff);
            StringBuilder sb = new StringBuilder(2000);
            int lastEos = 0;
            string str;

            foreach (SegmentTag tag in tagList)
            {
                // A tag at position 0 has no text before it.
                if (tag.PositionInText > 0)
                {
                    str = xliff.Substring(lastEos, tag.PositionInText - lastEos);
                    str = str.Replace(" ", "&nbsp;&#x200B;").Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;");
                    sb.Append(str);
                }

                // lastEos marks the first character after the current tag, so a 12-character tag
                // at position 5 sets it to 17.
                lastEos = tag.PositionInText + tag.TagText.Length;

                sb.Append(GetTagRepresentation(tag.TagType, tag.TagNumber));
            }

            if (lastEos < xliff.Length)
            {
                str = xliff.Substring(lastEos, xliff.Length - lastEos);
                str = str.Replace(" ", "&nbsp;&#x200B;").Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;");
                sb.Append(str);
            }

            return sb.ToString();
        }

        /// <summary>
        /// First renumbers each target tag with the number of the one source tag it logically
        /// equals, so the tag shows the same image in source and target. With no match or several,
        /// Single throws and the tag keeps its own number. The layout then follows GetSourceAsHtml.
        /// </summary>
        static public string GetTargetAsHtml(string xliff, List<SegmentTag> sourceTags)
        {
            List<SegmentTag> tagList = ExtractSegmentTags(xliff);

            foreach (SegmentTag tt in tagList)
            {
                try
                {
                    SegmentTag st = sourceTags.Single(t => t.EqualLogically(tt));
                    tt.TagNumber = st.TagNumber;
                }
                catch
                {
                }
            }

            StringBuilder sb = new StringBuilder(2000);
            int lastEos = 0;
            string str;

            foreach (SegmentTag tag in tagList)
            {
                if (tag.PositionInText > 0)
                {
                    str = xliff.Substring(lastEos, tag.PositionInText - lastEos);
                    str = str.Replace(" ", "&nbsp;&#x200B;").Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;");
                    sb.Append(str);
                }

                lastEos = tag.PositionInText + tag.TagText.Length;

                sb.Append(GetTagRepresentation(tag.TagType, tag.TagNumber));
            }

            if (lastEos < xliff.Length)
            {
                str = xliff.Substring(lastEos, xliff.Length - lastEos);
                str = str.Replace(" ", "&nbsp;&#x200B;").Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;");
                sb.Append(str);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Unknown codes map to NotTranslated, and the Reviewed code maps to Proofread.
        /// </summary>
        static public SegmentState DBStateToSegmentState(long dbState) {
            switch (dbState)
            {
                case Constants.SegmentState_NotTranslated:
                    return SegmentState.NotTranslated;
                case Constants.SegmentState_Pretranslated:
                    return SegmentState.Pretranslated;
                case Constants.SegmentState_Translated:
                    return SegmentState.Translated;
                case Constants.SegmentState_Reviewed:
                    return SegmentState.Proofread;
                case Constants.SegmentState_SignedOff:
                    return SegmentState.SignedOff;
            }
            return SegmentState.NotTranslated;
        }

        /// <summary>
        /// The inverse of DBStateToSegmentState; an enum value outside the five cases yields the
        /// not-translated code.
        /// </summary>
        static public long SegmentStateToDBState(SegmentState segmentState)
        {
            switch (segmentState)
            {
                case SegmentState.NotTranslated:
                    return Constants.SegmentState_NotTranslated;
                case SegmentState.Pretranslated:
                    return Constants.SegmentState_Pretranslated;
                case SegmentState.Proofread:
                    return Constants.SegmentState_Reviewed;
                case SegmentState.SignedOff:
                    return Constants.SegmentState_SignedOff;
                case SegmentState.Translated:
                    return Constants.SegmentState_Translated;
            }

            return Constants.SegmentState_NotTranslated;
        }

        /// <summary>
        /// Carries numbers from sourceText into a translation proposal. The proposal source and
        /// sourceText must hold numbers at matching points, with the same text between them once
        /// whitespace runs are collapsed. Each proposal-source number then maps to the sourceText
        /// number in the same place. Any mismatch, a repeated proposal number or an exception
        /// returns proposalTarget unchanged.
        /// </summary>
        static public string ReplaceNumbers(string sourceText, string proposalSource, string proposalTarget) {
            try
            {
                int start = 0;
                string source = sourceText;
                // A number is a run that starts with optional signs and a digit and may continue
                // with digits, number punctuation and whitespace, ending at a word boundary.
                string matchRegex = @"[-+]*\d[\d-\.,:%/\s]*\b";
                Dictionary<string, string> dic = new Dictionary<string, string>();

                for (Match m = Regex.Match(proposalSource, matchRegex); m.Success; m = m.NextMatch())
                {
                    Match nm = Regex.Match(source, matchRegex);
                    // If sourceText runs out of numbers before the proposal source does, nothing
                    // is replaced.
                    if (!nm.Success) return proposalTarget;

                    // Compares the text before the next sourceText number with the proposal text
                    // since the previous number. For example, sourceText "Page 3 of 9" with
                    // proposal source "Page 4 of 7" maps 4 to 3 and 7 to 9, so target "Seite 4 von
                    // 7" becomes "Seite 3 von 9".
                    string tsText = source.Substring(0, nm.Index);
                    string spText = proposalSource.Substring(start, m.Index - start);

                    string tks = Regex.Replace(tsText, @"\s+", " ");
                    string spks = Regex.Replace(spText, @"\s+", " ");
                    if (tks != spks) return proposalTarget;

                    source = source.Substring(nm.Index + nm.Length);

                    if (dic.Keys.Contains(m.Value)) return proposalTarget; // repeated numbers 
                    dic.Add(m.Value, nm.Value);

                    start = m.Index + m.Length;
                }

                // Each number is replaced where it stands, so no other number or replaced value
                // changes.
                return Regex.Replace(proposalTarget, matchRegex, m => {
                  // Target numbers are matched to keys by their digits alone, so "1,000" in the
                  // target finds key "1000". The first matching key wins, and a number with no key
                  // stays as it is.
                  string s = Regex.Replace(m.Value,@"[^\d]","");
                  foreach( string key in dic.Keys )
                    if( Regex.Replace(key,@"[^\d]","") == s )
                      return dic[key];
                  return m.Value;
                });
            }
            catch
            {
            }
            return proposalTarget;        
        }
        #endregion

    }

}
