/*
 * Builds web segments from a segment table and attaches at most one proposal to each from a second
 * table. SegmentWeb adds proposal ids, texts and a match value to Segment. SegmentWebCollection
 * fills the list first and then links proposal rows to segments through SRCID.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Linq;

namespace VelleLio.Common
{
    [Serializable]
    public class SegmentWeb : Segment
    {
        #region Web data
        private long? _ProposalSourceId;
        public long? ProposalSourceId
        {
            get { return _ProposalSourceId; }
            set { _ProposalSourceId = value; }
        }

        private long? _ProposalTargetId;
        public long? ProposalTargetId
        {
            get { return _ProposalTargetId; }
            set { _ProposalTargetId = value; }
        }

        private string _ProposalSourceText;
        public string ProposalSourceText
        {
            get { return _ProposalSourceText; }
            set { _ProposalSourceText = value; }
        }

        private string _ProposalTargetText;
        public string ProposalTargetText
        {
            get { return _ProposalTargetText; }
            set { _ProposalTargetText = value; }
        }

        /// <summary>
        /// This is a plain int, so a segment without a proposal keeps 0 here while the id and text
        /// properties stay null.
        /// </summary>
        private int _ProposalMatch;

        public int ProposalMatch
        {
            get { return _ProposalMatch; }
            set { _ProposalMatch = value; }
        }
        #endregion

        #region Constructors
        public SegmentWeb() { }

        public SegmentWeb(DataRow drSegment)
            : base(drSegment)
        { }
        #endregion
    }

    [Serializable]
    public class SegmentWebCollection : BindingList<SegmentWeb>
    {
        #region Constructors
        public SegmentWebCollection() { }

        public SegmentWebCollection(DataTable dtSegments, DataTable dtProposals)
        {
            foreach (DataRow drSegment in dtSegments.Rows)
                Add(new SegmentWeb(drSegment));

            // Proposal rows are matched only after every segment is added, because the lookup
            // searches this list. When several rows share a SRCID, the last one with a PRPID wins.
            foreach (DataRow dr in dtProposals.Rows)
            {
                SegmentWeb segmentWeb = this.FirstOrDefault(s => s.SourceId == (long)dr["SRCID"]);
                // Rows whose PRPID is DBNull leave the segment's proposal fields unset. The
                // unboxing casts below need PRPID and TRGID to hold Int64 values and MATCH to hold
                // an Int32.
                if (!DBNull.Value.Equals(dr["PRPID"]))
                {
                    segmentWeb.ProposalSourceText = dr["PRPTXT"].ToString();
                    segmentWeb.ProposalTargetText = dr["TRGTXT"].ToString();
                    segmentWeb.ProposalSourceId = (long)dr["PRPID"];
                    segmentWeb.ProposalTargetId = (long)dr["TRGID"];
                    segmentWeb.ProposalMatch = (int)dr["MATCH"];
                }
            }
        }
        #endregion
    }
}
