/*
 * Represents one source segment with its target text, file and XLIFF ids, state, audit fields and
 * a context hash. The DataRow constructor maps database columns and normalizes the state code.
 * ComputeContextHash derives a hash from the neighbouring segments' sources and caches it in
 * ContextHash.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace VelleLio.Common
{
    [Serializable]
    public class Segment
    {
        public Int64 SourceId { get; set; }
        public Int64 TargetId { get; set; }
        public Int64 XliffId { get; set; }
        public Int64 FileId { get; set; }
        public int OrdinalNumber { get; set; }
        public string Source { get; set; }
        public string Target { get; set; }
        public SegmentState State { get; set; }
        public string ProcessingNotes { get; set; }
        public DateTime? ModifiedUtc { get; set; }
        /// <summary>
        /// Unlike Created, this handles null in both directions: a null local value clears
        /// ModifiedUtc, and a null ModifiedUtc reads back as null.
        /// </summary>
        public DateTime? Modified { get { return ModifiedUtc == null ? (DateTime?)null :
                                                 ((DateTime)ModifiedUtc).ToLocalTime(); }
                                    set { if(value == null) ModifiedUtc = null; 
                                          else ModifiedUtc = ((DateTime)value).ToUniversalTime(); } }
        public DateTime CreatedUtc { get; set; }
        public DateTime Created { get { return CreatedUtc.ToLocalTime(); }
                                  set { CreatedUtc = value.ToUniversalTime(); } }
        public Int64? ModifierId { get; set; }
        public Int64? CreatorId { get; set; }
        public Int64 ContextHash { get; set; }

        public Segment()
        {

        }
        public Segment(DataRow drSegment) : this()
        {
            SourceId = (Int64)drSegment["SRCID"];
            TargetId = (Int64)drSegment["TRGID"];
            XliffId = (Int64)drSegment["XLFID"];
            FileId = (Int64)drSegment["FILEID"];
            // SEGNO is optional in the row, and when that column is absent OrdinalNumber stays 0.
            if (drSegment.Table.Columns.Contains("SEGNO")) OrdinalNumber = (int)drSegment["SEGNO"];
            Source = drSegment["SRCTXT"].ToString();
            Target = drSegment["TRGTXT"].ToString();
            ProcessingNotes = drSegment["SEGDEF"].ToString();
            Created = (DateTime)drSegment["CREATED"];
            Modified = DBNull.Value.Equals(drSegment["MODIFIED"]) ? (DateTime?)null : (DateTime)drSegment["MODIFIED"];
            CreatorId = DBNull.Value.Equals(drSegment["CREATOR"]) ? (Int64?)null : (Int64)drSegment["CREATOR"];
            ModifierId = DBNull.Value.Equals(drSegment["MODIFIER"]) ? (Int64?)null : (Int64)drSegment["MODIFIER"];
            // Every code not listed here becomes NotTranslated, whereas Proposal leaves its State
            // untouched for unknown codes.
            switch ((Int64)drSegment["STATE"])
            {
                case Constants.SegmentState_Pretranslated: State = SegmentState.Pretranslated; break;
                case Constants.SegmentState_Translated: State = SegmentState.Translated; break;
                case Constants.SegmentState_Reviewed: State = SegmentState.Proofread; break;
                case Constants.SegmentState_SignedOff: State = SegmentState.SignedOff; break;
                default: State = SegmentState.NotTranslated; break;
            }
        }

        public override string ToString()
        {
            // Source is cut to its first 50 characters, so a 60-character source shows only
            // characters 0 to 49, and a null Source throws here.
            if(Source.Length > 50) return string.Format("[{0}] - {1}", SourceId, Source.Substring(0, 50));
            return string.Format("[{0}] - {1}", SourceId, Source);
        }

        /// <summary>
        /// The next == null test comes first, so a segment with no neighbours at all is hashed like
        /// a last segment, as the CRC32 of its own source plus 1. A first segment that has a next
        /// neighbour gets the plain CRC32 of its own source, so a first and a last segment with
        /// identical text still get different hashes. A middle segment hashes the concatenation of
        /// the previous and next sources and leaves its own text out. The result is stored in
        /// ContextHash and also returned.
        /// </summary>
        public Int64 ComputeContextHash(Segment previous, Segment next)
        {
            if (next == null)
            {
                ContextHash = Extensions.CRC32(this.Source) + 1;
                return ContextHash;
            }
            if (previous == null)
            {
                ContextHash = Extensions.CRC32(this.Source);
                return ContextHash;
            }
            ContextHash = Extensions.CRC32(previous.Source + next.Source);
            return ContextHash;
        }
    }
}
