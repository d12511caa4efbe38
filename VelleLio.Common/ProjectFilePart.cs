/*
 * Holds a file id, a starting segment number and a segment count.
 */
using System;

namespace VelleLio.Common
{
  [Serializable]
  public class ProjectFilePart
  {
    public long FileId { get; set; }
    public int StartSegment { get; set; }
    public int Segments { get; set; }
  }
}
