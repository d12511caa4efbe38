/*
 * Bindable list of Segment objects that can be filled from a DataTable, one Segment per row in row
 * order, and walked neighbour to neighbour. GetPrevious and GetNext find the given segment with
 * IndexOf. They throw ArgumentOutOfRangeException, named by its SourceId, when the segment is
 * absent, and return null at the first or last position.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace VelleLio.Common
{
  /// <summary>
  /// Represents a collection of Segment objects.
  /// </summary>
  [Serializable]
  public class SegmentCollection : BindingList<Segment>
  {
    public SegmentCollection() : base() { }

    public SegmentCollection(DataTable dtSegments)
      : base()
    {
      foreach (DataRow row in dtSegments.Rows)
        this.Add(new Segment(row));
    }

    public Segment GetPrevious(Segment current)
    {
      int i = this.IndexOf(current);
      if (i == -1)
        throw new ArgumentOutOfRangeException(current.SourceId.ToString(), "No such segment in the collection");
      if (i == 0)
        return null;
      else
        return this[i - 1];
    }

    public Segment GetNext(Segment current)
    {
      int i = this.IndexOf(current);
      if (i == -1)
        throw new ArgumentOutOfRangeException(current.SourceId.ToString(), "No such segment in the collection");
      if (i == this.Count - 1)
        return null;
      else
        return this[i + 1];
    }

  }
}
