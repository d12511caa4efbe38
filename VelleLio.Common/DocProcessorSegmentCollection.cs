using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;

using VelleLio.Common;

namespace VelleLio.Common
{
	[Serializable()]
	public class DocProcessorSegmentCollection : List<DocProcessorSegment>
	{
		public DocProcessorSegmentCollection()
		{}

		public void ComputeContextHashes()
		{
			if(this.Count == 0) return;

			DocProcessorSegment[] sortedSegments;
			int                   i;
			long                  hash;

			// Hashes are computed per file, so the neighbour texts never cross from one file into
			// another.
			foreach(long fileId in this.Select(x=> x.FileId).Distinct().OrderBy(x=> x))
			{
				// Ordering by Id sets which segments count as previous and next.
				sortedSegments = this.Where(s=> s.FileId == fileId).OrderBy(s=> s.Id).ToArray<DocProcessorSegment>();

				for(i =0; i < sortedSegments.Count() ; i++)
				{
					// A file with a single segment is both first and last, so it gets the CRC of
					// its own text plus one.
					hash = 0;

					// first segment in the document: use the current segment
					if(i == 0) hash = (sortedSegments[i].Text).CRC32();

					// in between: use the previous & next segments
					if(i > 0 && i < sortedSegments.Count()-1) hash = (sortedSegments[i-1].Text + sortedSegments[i+1].Text).CRC32();

					// last segment: use the current segment, offset by one
					if(i == (sortedSegments.Count()-1)) hash = (sortedSegments[i].Text).CRC32() + 1;

				    // For a middle segment the hash depends only on its neighbours' texts, not on
				    // its own.
				    sortedSegments[i].ContextHash = hash;
				} // for all segments
			} //for all files
		} //ComputeContextHashes 


	} //DocProcessorSegmentCollection
}
