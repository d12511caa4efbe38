/*
 * Summarizes the per-segment analysis of one file and answers word-count and scheduling questions
 * about it. Every aggregate is recomputed from SegmentsAnalysis on each call, so nothing cached
 * has to be kept in step when the list changes. The Words and NormalizedWords sums feed
 * MatchLevel. The translation-related methods first narrow the list through
 * GetSegmentsForTranslation, which asks each segment whether it is eligible under the given
 * ProjectSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelleLio.Common
{
  [Serializable]
  public class ProjectFileAnalysis
  {
    public long FileId { get; set; }
    public List<ProjectSegmentAnalysis> SegmentsAnalysis { get; set; }

    public double MatchLevel
    {
      get
      {
        // An empty list reports a 0% match. The Words check also prevents dividing by zero when
        // segments exist but hold no words.
        if (SegmentsAnalysis.Count == 0) return 0;
        if (Words == 0) return 0.0;
        // Example: 200 words that normalize to 50 give (1 - 50/200) * 100 = 75. NormalizedWords is
        // a double, so this is not integer division.
        return (1 - (NormalizedWords) / Words) * 100;
      }
    }

    public int Words
    {
      get
      {
        if (SegmentsAnalysis.Count == 0) return 0;
        return SegmentsAnalysis.Sum(s => s.Words);
      }
    }

    public double NormalizedWords
    {
      get
      {
        if (SegmentsAnalysis.Count == 0) return 0.0;
        return SegmentsAnalysis.Sum(s => s.NormalizedWords);
      }
    }

    /// <summary>
    /// Empty initializer.
    /// </summary>
    public ProjectFileAnalysis()
    {
      // Starting with an empty list keeps the Count checks in the properties from meeting null.
      SegmentsAnalysis = new List<ProjectSegmentAnalysis>();
    }

    /// <summary>
    /// Value initializer.
    /// </summary>
    /// <param name="segments"></param>
    public ProjectFileAnalysis(IEnumerable<ProjectSegmentAnalysis> segments)
        : this()
    {
      foreach (var s in segments)
        SegmentsAnalysis.Add(s);
    }

    /// <summary>
    /// Time in days to translate all segments in the file with given productivity provied.
    /// </summary>
    /// <param name="productivity">Words per day.</param>
    /// <returns>Number of days to translate all segments in this file.</returns>
    public TimeSpan TimeNeeded(double productivity, ProjectSettings settings)
    {
      // Zero productivity would divide by zero, so the largest TimeSpan is returned instead.
      if (productivity == 0) return TimeSpan.MaxValue;

      // Only eligible segments count: 1500 normalized words at 500 words per day gives 3 days.
      var ws = GetSegmentsForTranslation(settings).Sum(s => s.NormalizedWords);
      return TimeSpan.FromDays(ws / productivity);
    }

    /// <summary>
    /// Walks segments from startSegment onward. Ineligible segments are taken without spending
    /// budget, and eligible ones spend their normalized words. The walk stops at the first eligible
    /// segment that does not fit. Example: start 3, budget 10; segment 3 is eligible with 6,
    /// segment 4 is ineligible, and segment 5 is eligible with 5. The end reaches 4, segment 5
    /// exceeds the remaining 4, and the result is 2.
    /// </summary>
    public int CalculateSegmentRange(int startSegment, double wordsToAllocate, 
      ProjectSettings settings)
    {
      if (SegmentsAnalysis.Count == 0) return 0;
      if (startSegment > SegmentsAnalysis.Last().Number) return 0;
      
      // Starting one below startSegment makes the result 0 when no segment is taken.
      var endSegment = startSegment - 1;
      foreach (var s in SegmentsAnalysis.Where(s => s.Number >= startSegment))
      {
        if (s.EligibleForTranslation(settings) == false)
        {
          endSegment = s.Number;
        }
        else if (s.NormalizedWords <= wordsToAllocate)
        {
          endSegment = s.Number;
          wordsToAllocate -= s.NormalizedWords;
        }
        else
        {
          break;
        }
      }

      if (endSegment < startSegment) return 0;
      return (endSegment - startSegment + 1);
    }

    public IEnumerable<ProjectSegmentAnalysis> GetSegmentsForTranslation(ProjectSettings settings)
    {
      return SegmentsAnalysis.Where(s => s.EligibleForTranslation(settings));
    } 

    public int GetWords(int startSegment)
    {
      return SegmentsAnalysis.Where(s => s.Number >= startSegment).Sum(s => s.Words);
    }

    public int GetWords(int startSegment, int count)
    {
      // Take counts list entries after the Number filter, while the NotLocked overloads select
      // numbers from startSegment up to startSegment + count - 1.
      return SegmentsAnalysis.Where(s => s.Number >= startSegment).Take(count).Sum(s => s.Words);
    }

    public int GetNotLockedWords(int startSegment, ProjectSettings settings)
    {
      return GetSegmentsForTranslation(settings).Where(s => s.Number >= startSegment).Sum(s => s.Words);
    }

    public int GetNotLockedWords(int startSegment, int count, ProjectSettings settings)
    {
      return GetSegmentsForTranslation(settings).Where(s => s.Number >= startSegment && s.Number < startSegment + count).Sum(s => s.Words);
    }

    public double GetNormalizedNotLockedWords(int startSegment, ProjectSettings settings)
    {
      return GetSegmentsForTranslation(settings).Where(s => s.Number >= startSegment).Sum(s => s.NormalizedWords);
    }

    public double GetNormalizedNotLockedWords(int startSegment, int count, ProjectSettings settings)
    {
      return GetSegmentsForTranslation(settings).Where(s => s.Number >= startSegment && s.Number < startSegment + count).Sum(s => s.NormalizedWords);
    }

    public IEnumerable<ProjectSegmentAnalysis> GetSegments(int startSegment, int count)
    {
      return SegmentsAnalysis.Where(s => s.Number >= startSegment).Take(count);
    }

    public ProjectFileAnalysis CopyDeep()
    {
      // Each segment is duplicated through its Copy method into a new list, so adding or removing
      // entries on the copy leaves this list unchanged.
      var file = new ProjectFileAnalysis();
      file.FileId = FileId;
      foreach (var s in SegmentsAnalysis)
        file.SegmentsAnalysis.Add(s.Copy());
      return file;
    }

    public override string ToString()
    {
      return $"File: {FileId}, Segments: {SegmentsAnalysis.Count}, Match: {MatchLevel}";
    }
  }
}
