/*
 * Collects the outcome of one segment check as boolean flags and derives an overall state from
 * them. Each flag setter, when given true, adds one to either an error counter or a warning
 * counter, and nothing lowers the counters again. State and the counts therefore reflect every
 * true assignment made since construction. ToText lists the set flags by name, and the
 * Serializable mark makes the counters travel with the flags.
 */
using System;

namespace VelleLio.Common
{
    [Serializable]
    public class SegmentValidationResult
    {
        /// <summary>
        /// Only the flag setters raise these counters. Setting a flag back to false leaves them
        /// unchanged, and setting it true twice counts twice.
        /// </summary>
        int m_NumberOfErrors = 0;
        int m_NumberOfWarnings = 0;

        /// <summary>
        /// Validated leaves the counters alone; it only moves State away from Unknown.
        /// </summary>
        bool m_Validated = false;

        bool m_DifferentLeadingSpaces = false;
        bool m_DifferentTrailingSpaces = false;
        bool m_DifferentTagSpaces = false;
        bool m_HasDoubleSpaces = false;
        bool m_HasLineBreak = false;
        
        bool m_MissingTags = false;
        bool m_DifferentTags = false;
        bool m_IncorrectTagOrder = false;
        bool m_DifferentTagsNesting = false;
        bool m_PossibleIncorrectTagOrder = false;

        bool m_IsEmpty = false;
        bool m_RepeatedWords = false;
        bool m_NumericMismatch = false;
        bool m_Draft = false;

        bool m_MaxLengthExceeded = false;

        public bool Validated
        {
            get { return m_Validated; }
            set
            {
                m_Validated = value;
            }
        }

        public bool DifferentLeadingSpaces
        {
            get { return m_DifferentLeadingSpaces; }
            set { 
                m_DifferentLeadingSpaces = value;
                if (value) m_NumberOfWarnings++;
            }
        }

        public bool DifferentTrailingSpaces
        {
            get { return m_DifferentTrailingSpaces; }
            set
            {
                m_DifferentTrailingSpaces = value;
                if (value) m_NumberOfWarnings++;
            }
        }

        public bool DifferentTagSpaces
        {
            get { return m_DifferentTagSpaces; }
            set
            {
                m_DifferentTagSpaces = value;
                if (value) m_NumberOfWarnings++;
            }
        }

        public bool HasDoubleSpaces
        {
            get { return m_HasDoubleSpaces; }
            set
            {
                m_HasDoubleSpaces = value;
                if (value) m_NumberOfWarnings++;
            }
        }

        public bool HasLineBreak
        {
            get { return m_HasLineBreak; }
            set
            {
                m_HasLineBreak = value;
                if (value) m_NumberOfWarnings++;

            }
        }

        /// <summary>
        /// Errors come only from MissingTags, DifferentTags, IncorrectTagOrder and IsEmpty; every
        /// other flag counts as a warning.
        /// </summary>
        public bool MissingTags
        {
            get { return m_MissingTags; }
            set
            {
                m_MissingTags = value;
                if (value) m_NumberOfErrors++;
            }
        }

        public bool DifferentTags
        {
            get { return m_DifferentTags; }
            set
            {
                m_DifferentTags = value;
                if (value) m_NumberOfErrors++;
            }
        }

        public bool IncorrectTagOrder
        {
            get { return m_IncorrectTagOrder; }
            set
            {
                m_IncorrectTagOrder = value;
                if (value) m_NumberOfErrors++;
            }
        }

        public bool DifferentTagsNesting
        {
            get { return m_DifferentTagsNesting; }
            set
            {
                m_DifferentTagsNesting = value;
                if (value) m_NumberOfWarnings++;
            }
        }

        public bool PossibleIncorrectTagOrer
        {
            get { return m_PossibleIncorrectTagOrder; }
            set
            {
                m_PossibleIncorrectTagOrder = value;
                if (value) m_NumberOfWarnings++;
            }
        }

        public bool IsEmpty
        {
            get { return m_IsEmpty; }
            set
            {
                m_IsEmpty = value;
                if (value) m_NumberOfErrors++;
            }
        }

        public bool RepeatedWords
        {
            get { return m_RepeatedWords; }
            set
            {
                m_RepeatedWords = value;
                if (value) m_NumberOfWarnings++;
            }
        }

        public bool NumericMismatch
        {
            get { return m_NumericMismatch; }
            set
            {
                m_NumericMismatch = value;
                if (value) m_NumberOfWarnings++;
            }
        }

        public bool Draft
        {
            get { return m_Draft; }
            set
            {
                m_Draft = value;
                if (value) m_NumberOfWarnings++;
            }
        }

        public bool MaxLengthExceeded
        {
            get { return m_MaxLengthExceeded; }
            set
            {
                m_MaxLengthExceeded = value;
                if (value) m_NumberOfWarnings++;
            }
        }

        /// <summary>
        /// Unknown until Validated is true. After that, any error gives Error, otherwise any
        /// warning gives Warning, otherwise Valid. For example, a validated result with only Draft
        /// set is Warning.
        /// </summary>
        public SegmentValidationState State
        {
            get
            {
                if (!Validated)
                    return SegmentValidationState.Unknown;
                else
                    if (m_NumberOfErrors > 0)
                        return SegmentValidationState.Error;
                    else
                        if (m_NumberOfWarnings > 0)
                            return SegmentValidationState.Warning;
                        else
                            return SegmentValidationState.Valid;
            }
        }

        public int NumberOfErrors { get { return m_NumberOfErrors; } }

        public int NumerOfWarnings { get { return m_NumberOfWarnings; } }

        /// <summary>
        /// Separates names with semicolons, so MissingTags and IsEmpty give "MissingTags;IsEmpty;".
        /// </summary>
        public string ToText()
        {
            return ToText("", ";");
        }

        /// <summary>
        /// Names appear in a fixed order that differs from the declaration order, each written as
        /// startTag, name, endTag. With no flag set, the result is an empty string.
        /// </summary>
        public string ToText(string startTag, string endTag)
        {
            string s = "";

            if (DifferentLeadingSpaces)
                s += startTag + "DifferentLeadingSpaces" + endTag;
            if (DifferentTrailingSpaces)
                s += startTag + "DifferentTrailingSpaces" + endTag;
            if (DifferentTagSpaces)
                s += startTag + "DifferentTagSpaces" + endTag;
            if (DifferentTags)
                s += startTag + "DifferentTags" + endTag;
            if (DifferentTagsNesting)
                s += startTag + "DifferentTagsNesting" + endTag;
            if (HasDoubleSpaces)
                s += startTag + "HasDoubleSpaces" + endTag;
            if (HasLineBreak)
                s += startTag + "HasLineBreak" + endTag;
            if (MissingTags)
                s += startTag + "MissingTags" + endTag;
            if (IncorrectTagOrder)
                s += startTag + "IncorrectTagOrder" + endTag;
            if (IsEmpty)
                s += startTag + "IsEmpty" + endTag;
            if (RepeatedWords)
                s += startTag + "RepeatedWords" + endTag;
            if (NumericMismatch)
                s += startTag + "NumericMismatch" + endTag;
            if (Draft)
                s += startTag + "Draft" + endTag;
            if (PossibleIncorrectTagOrer)
                s += startTag + "PossibleIncorrectTagOrder" + endTag;
            if (MaxLengthExceeded)
                s += startTag + "MaxLengthExceeded" + endTag;
            return s;
        }
    }
}
