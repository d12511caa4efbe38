/*
 * Holds one translation-memory match offered for a segment, with who translated and proofread it,
 * its state, context flags, and the penalties and rank used to order matches. A proposal is
 * normally filled from a database row: the DataRow constructor delegates to LoadDataRow, which
 * reads fixed column names. For low-ranked matches, LoadDataRow then calls RemoveTagsIfDifferent
 * so that inline tags which do not line up with the segment's tags are dropped from the proposal
 * texts. The UTC date properties hold the stored values, and the local-date properties convert on
 * every read and write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace VelleLio.Common
{
    [Serializable]
    public class Proposal
    {
        public Int64 Id { get; set; }
        public Int64 SourceId { get; set; }
        public Int64 TargetId { get; set; }
        public string SegmentSourceText { get; set; }
        public string ProposalTargetText { get; set; }
        public string ProposalSourceText { get; set; }
        public Int64 TranslationMemoryId { get; set; }
        public string TranslationMemoryName { get; set; }
        public Int64? TranslatorId { get; set; }
        public string TranalatorName { get; set; }
        public Int64? ProofreaderId { get; set; }
        public string ProofreaderName { get; set; }
        public DateTime? TranslationDateUtc { get; set; }
        /// <summary>
        /// Reads and writes both go through TranslationDateUtc, so setting this local value stores
        /// its UTC equivalent and nothing else.
        /// </summary>
        public DateTime? TranslatioDate { get { return TranslationDateUtc.ToLocalTime(); } 
                                         set { TranslationDateUtc = value.ToUniversalTime(); } }
        public DateTime? ProofreadingDateUtc { get; set; }
        public DateTime? ProofreadingDate { get { return ProofreadingDateUtc.ToLocalTime(); } 
                                            set { ProofreadingDateUtc = value.ToUniversalTime(); } }
        public Int64 StateId { get; set; }
        public SegmentState State { get; set; }
        public bool IsContextMatch { get; set; }
        public bool IsNonEquivalentTranslation { get; set; }
        public Int64 SourceContextHash { get; set; }
        public Int64 ProposalContextHash { get; set; }
        public Int64 Domain { get; set; }
        public int TranslationMemoryPriority { get; set; }
        public int PenaltyMultiple { get; set; }
        public int PenaltyReferenceDomain { get; set; }
        public int PenaltyDomainMismatch { get; set; }
        public int PenaltyTagsMismatch { get; set; }
        public int Frequency { get; set; }
        public bool MyTeam { get; set; }
        public int Rank { get; set; }

        /// <summary>
        /// The proofreader wins whenever ProofreaderId has a value, whatever ProofreaderName
        /// contains.
        /// </summary>
        public string EffectiveTranslatorName { get { return ProofreaderId.HasValue ? ProofreaderName : TranalatorName; } }
        /// <summary>
        /// Follows the same rule as EffectiveTranslatorName, so the name and the date always come
        /// from the same person.
        /// </summary>
        public DateTime? EffectiveTranslationDate { get { return ProofreaderId.HasValue ? ProofreadingDate : TranslatioDate; } }

        public Proposal()
        {

        }
        public Proposal(DataRow drProposal)
        {
            LoadDataRow(drProposal);
        }
        /// <summary>
        /// Can be called again on an existing instance, and every property it sets is overwritten
        /// except State, which keeps its previous value when TSTATE matches none of the known
        /// codes. Non-nullable columns are unboxed directly, so a DBNull or a differently typed
        /// value in them throws InvalidCastException.
        /// </summary>
        public void LoadDataRow(DataRow drProposal)
        {
            Id = (Int64)drProposal["PRPID"];
            SourceId = (Int64)drProposal["SRCID"];
            TargetId = (Int64)drProposal["TRGID"];
            SegmentSourceText =  drProposal["SRCTXT"].ToString();
            ProposalSourceText = drProposal["PRPTXT"].ToString();
            ProposalTargetText = drProposal["TRGTXT"].ToString();
            TranslationMemoryId = (Int64)drProposal["TMID"];
            TranslatorId = DBNull.Value.Equals(drProposal["TRANSLATOR"]) ? (Int64?)null : (Int64)drProposal["TRANSLATOR"];
            // Stored as last name, one space, then first name, and built even when TRANSLATOR is
            // null.
            TranalatorName = drProposal["TRANSLATORLNAME"] + " " + drProposal["TRANSLATORFNAME"];
            ProofreaderId = DBNull.Value.Equals(drProposal["REVIEWER"]) ? (Int64?)null : (Int64)drProposal["REVIEWER"];
            ProofreaderName = drProposal["REVIEWERLNAME"] + " " + drProposal["REVIEWERFNAME"];
            // Assigned through the local-date setter, so the row's time is passed through
            // ToUniversalTime and kept in TranslationDateUtc.
            TranslatioDate = DBNull.Value.Equals(drProposal["TRANSTIME"]) ? (DateTime?)null : (DateTime)drProposal["TRANSTIME"];
            ProofreadingDate = DBNull.Value.Equals(drProposal["REVTIME"]) ? (DateTime?)null : (DateTime)drProposal["REVTIME"];
            StateId = (Int64)drProposal["TSTATE"];
            // The reviewed code maps to SegmentState.Proofread, and any other unlisted code leaves
            // State unchanged.
            switch (StateId)
            {
                case Constants.SegmentState_NotTranslated: State = SegmentState.NotTranslated; break;
                case Constants.SegmentState_Pretranslated: State = SegmentState.Pretranslated; break;
                case Constants.SegmentState_Translated: State = SegmentState.Translated; break;
                case Constants.SegmentState_Reviewed: State = SegmentState.Proofread; break;
                case Constants.SegmentState_SignedOff: State = SegmentState.SignedOff; break;
                default: break;
            }
            // Flag columns must hold Int32 for this unboxing cast, and any nonzero value counts as
            // true.
            IsNonEquivalentTranslation = (int)drProposal["NONEQT"] != 0;
            SourceContextHash = (Int64)drProposal["SRCCTXHASH"];
            TranslationMemoryName = drProposal["TMNAME"].ToString();
            Domain = (Int64)drProposal["PRPDOMAIN"];
            TranslationMemoryPriority = (int)drProposal["TMPRIO"];
            PenaltyMultiple = (int)drProposal["PENMUL"];
            PenaltyReferenceDomain = (int)drProposal["PENREF"];
            PenaltyDomainMismatch = (int)drProposal["PENDOM"];
            PenaltyTagsMismatch = (int)drProposal["PENTAG"];
            IsContextMatch = (int)drProposal["CNTXMATCH"] != 0;
            Frequency = (int)drProposal["FREQ"];
            MyTeam = (int)drProposal["MYTEAM"] != 0;
            Rank = (int)drProposal["TOTALRANK"];
            // Only matches ranked below 80 are checked: a rank of 79 runs RemoveTagsIfDifferent,
            // while a rank of 80 keeps the texts exactly as loaded.
            if (Rank < 80) RemoveTagsIfDifferent();
        }

        /// <summary>
        /// Strips tags from both proposal texts unless the tag-free proposal source equals the
        /// tag-free segment source and both carry the same bpt, ph and ept elements in the same
        /// order.
        /// </summary>
        public void RemoveTagsIfDifferent()
        {
            string sSourceTextNoTags = this.SegmentSourceText.RemoveTags();
            string sProposalSourceTextNoTags = this.ProposalSourceText.RemoveTags();
            bool tagsAreDifferent = true;
            // Tags are compared only when the tag-free texts match, and otherwise tagsAreDifferent
            // stays true, so stripping happens without any tag comparison.
            if (sSourceTextNoTags == sProposalSourceTextNoTags)
            {
                List<string> segmentTags = new List<string>();
                // Collects bpt, ph and ept elements in order of appearance, and the lazy .*? ends
                // each match at the first closing tag of that kind.
                Match match = Regex.Match(this.SegmentSourceText, @"(<bpt.*?</bpt>)|(<ph.*?</ph>)|(<ept.*?</ept>)");
                while (match.Success)
                {
                    segmentTags.Add(match.Value);
                    match = match.NextMatch();
                }
                List<string> proposalTags = new List<string>();
                match = Regex.Match(this.ProposalSourceText, @"(<bpt.*?</bpt>)|(<ph.*?</ph>)|(<ept.*?</ept>)");
                while (match.Success)
                {
                    proposalTags.Add(match.Value);
                    match = match.NextMatch();
                }
                tagsAreDifferent = false;
                // The lists must agree in count and in the exact text of each position, attributes
                // included. For example, two ph elements in the segment against one in the
                // proposal give counts 2 and 1, so the tags are treated as different.
                if (segmentTags.Count != proposalTags.Count) tagsAreDifferent = true;
                else for (int i = 0; i < segmentTags.Count; i++) if (segmentTags[i] != proposalTags[i])
                        {
                            tagsAreDifferent = true;
                            break;
                        }
            }
            if (tagsAreDifferent)
            {
                // Only the proposal texts change, and SegmentSourceText keeps its tags.
                ProposalSourceText = sProposalSourceTextNoTags;
                ProposalTargetText = this.ProposalTargetText.RemoveTags();
            }
        }

    }
}
