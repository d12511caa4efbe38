/*
 * Serializable holder for a default ProjectAnalysisRangeCollection and an integer, each exposed
 * through a property that reads and writes its backing field directly.
 */
using System;

namespace VelleLio.Common
{
  [Serializable]
  public class FirmMarketing
  {
    ProjectAnalysisRangeCollection mDefaultprojectranges;

    public ProjectAnalysisRangeCollection DefaultProjectRanges
    {
      get { return mDefaultprojectranges; }
      set { mDefaultprojectranges = value; }
    }
    int mMyProperty;

    public int MyProperty
    {
      get { return mMyProperty; }
      set { mMyProperty = value; }
    }

    public FirmMarketing()
    {
    }
  }
}
