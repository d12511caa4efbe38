/*
 * Holds one text segment taken from a document, with its own id, the id of the file it came from
 * and a long context hash, as serializable data with no logic of its own.
 */
using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Segment extracted from a document or doc editor request
    /// </summary>
    [Serializable]
    public class DocProcessorSegment
    {
        private long _id;
        private long _fileId;
        private string _text;
        /// <summary>
        /// Stored exactly as assigned; nothing in this class computes or checks the hash.
        /// </summary>
        private long _contextHash;
        
        
        public long Id { get { return _id; } set { _id = value; } }
        public long FileId { get { return _fileId; } set { _fileId = value; } }
        public string Text {get{ return _text; } set { _text = value; } }
        public long ContextHash { get { return _contextHash; } set { _contextHash = value; } }
        
        public DocProcessorSegment()
        {
        }
    }
}
