/*
 * Keeps translation proposals in a bindable list and returns them for one segment, matched by
 * SourceId. The ranked query puts context matches first and then sorts by rank. Its overload adds
 * up to five chosen tie-breakers after that. Update replaces proposals segment by segment, and
 * AnyFutureProposal compares an expected count with what is loaded.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class ProposalCollection : BindingList<Proposal>
    {
        #region  Constructors
        public ProposalCollection() { }
        
        public ProposalCollection(DataTable dtProposals)
        {
            foreach (DataRow drProposal in dtProposals.Rows)
                Add(new Proposal(drProposal));
        }
        #endregion
        #region ProposalCollection Methods
        public IEnumerable<Proposal> GetProposalsForSegment(long segmentSourceId) {
            return this.Where(s => s.SourceId == segmentSourceId)
                .OrderByDescending(s => s.IsContextMatch)
                .ThenByDescending(s => s.Rank);
        }

        /// <summary>
        /// sortSeq needs at least five entries. Each index picks a criterion, and its value from 1
        /// to 5 sets that criterion's place among the tie-breakers; any other value leaves it out.
        /// For {2,1,0,0,0}, priority ascending comes before frequency descending.
        /// </summary>
        public IEnumerable<Proposal> GetProposalsForSegment(long segmentSourceId, byte[] sortSeq) {
            // The cast holds because the other overload returns the result of ThenByDescending.
            var proposals = (IOrderedEnumerable<Proposal>)GetProposalsForSegment(segmentSourceId);

            for (int i = 1; i <= 5; i++) {
                if (sortSeq[0] == i) proposals = proposals.ThenByDescending(p => p.Frequency);
                if (sortSeq[1] == i) proposals = proposals.ThenBy(p => p.TranslationMemoryPriority);
                if (sortSeq[2] == i) proposals = proposals.ThenByDescending(p => p.StateId);
                if (sortSeq[3] == i) proposals = proposals.ThenByDescending(p => p.MyTeam);
                if (sortSeq[4] == i) proposals = proposals.ThenByDescending(p => p.TranslatioDate);
            }
            return proposals;
        }

        public bool AnyFutureProposal(long segmentSourceId, int segmentProposalCount)
        {
            // Returns true when the expected count is larger than the number of proposals held for
            // the segment, including when none are held.
            if (segmentProposalCount <= 0) return false;
            var proposal = this.FirstOrDefault(p => p.SourceId == segmentSourceId);
            if (proposal == null) return true;
            //The Proposals have not been loaded
            if (segmentProposalCount > this.Count(p => p.SourceId == segmentSourceId)) return true;
            return false;
        }

        public void Update(ProposalCollection update)
        {
            if (update.Count == 0) return;
            // ToList copies the matches so that Remove does not change the list being enumerated.
            foreach (long segmentSourceId in update.Select(p => p.SourceId).Distinct())
                foreach (var proposal in this.Where(p => p.SourceId == segmentSourceId).ToList())
                    Remove(proposal);
            foreach (var proposal in update)
                Add(proposal);
        }
        #endregion
    }
}
