/*
 * Tallies word and segment counts for a package of translation segments and derives its match
 * level and locked words from those totals. ProjectSegmentAnalysis objects are built from database
 * rows, then passed one at a time to ProjectPackage.AddSegment together with ProjectSettings.
 * AddSegment groups them into one ProjectFilePart per file and adds to the running totals. The
 * settings decide which segments count towards the translation and proofreading totals. Dates are
 * stored as UTC, and the local-time properties convert through the current time zone on every get
 * and set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Principal;

namespace VelleLio.Common {
 [Serializable()]
 public class ProjectPackage {
  private ProjectDetails _project;
  public ProjectAnalysis ProjectAnalysis;

  public long Id { get; set; }
  public string Name { get; set; }
  public int Number { get; set; }
  public long TranslatorId { get; set; }
  public long ProofreaderId { get; set; }
  public DateTime TranslationStartDateUtc { get; set; }
  public DateTime TranslationEndDateUtc { get; set; }
  public DateTime ProofreadingStartDateUtc { get; set; }
  public DateTime ProofreadingEndDateUtc { get; set; }
  public DateTime TranslationStartDate {
   get {
    return TimeZone.CurrentTimeZone.ToLocalTime(TranslationStartDateUtc);
   }
   set {
    TranslationStartDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value);
   }
  }
  public DateTime TranslationEndDate {
   get {
    return TimeZone.CurrentTimeZone.ToLocalTime(TranslationEndDateUtc);
   }
   set {
    TranslationEndDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value);
   }
  }
  public DateTime ProofreadingStartDate {
   get {
    return TimeZone.CurrentTimeZone.ToLocalTime(ProofreadingStartDateUtc);
   }
   set {
    ProofreadingStartDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value);
   }
  }
  public DateTime ProofreadingEndDate {
   get {
    return TimeZone.CurrentTimeZone.ToLocalTime(ProofreadingEndDateUtc);
   }
   set {
    ProofreadingEndDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value);
   }
  }
  public int Words { get; set; }
  public int ProofreadingWords { get; set; }
  public double TranslationWords { get; set; }
  public int Segments { get; set; }
  public int MatchLevel {
   get {
    if (Words == 0)
     return 0;
    // Rounding must not report 100 unless the package has no translation words at all. With Words
    // 200 and TranslationWords 1 this gives 99.5, which Math.Round turns into 100, so the next
    // check lowers it to 99. The Words check above keeps an empty package at 0 and avoids dividing
    // by zero.
    var matchLevel = 100 * (1 - TranslationWords / Words);
    var ret = (int)Math.Round(matchLevel);
    if (ret == 100 && matchLevel < 100)
     ret = 99;
    return ret;
   }
  }
  public int LockedWords {
   get {
    // ProofreadingWords only grows for eligible segments, so this is the word count of segments
    // the settings exclude.
    return Words - ProofreadingWords;
   }
  }
  public List<ProjectFilePart> FileParts { get; set; }

  public ProjectPackage() {
   ProofreaderId = -1;
   TranslatorId = -1;
   FileParts = new List<ProjectFilePart>();
  }

  public ProjectPackage(ProjectDetails project)
   : this() {
   _project = project;
  }

  public void AddSegment(ProjectSegmentAnalysis segment, ProjectSettings settings) {
   // A part is only created when none exists for the file, so each FileId has at most one part and
   // SingleOrDefault does not throw. StartSegment keeps the number of the first segment added for
   // that file.
   var fp = FileParts.SingleOrDefault(fp1 => fp1.FileId == segment.FileId);
   if (fp == null) {
    fp = new ProjectFilePart();
    fp.FileId = segment.FileId;
    fp.StartSegment = segment.Number;
    fp.Segments = 1;
    FileParts.Add(fp);
   } else
    fp.Segments += 1;
   Words += segment.Words;
   // Ineligible segments still count in Words and Segments, which is why LockedWords and
   // MatchLevel rise when segments are excluded.
   if (segment.EligibleForTranslation(settings)) {
    TranslationWords += segment.GetNormalizedWords(settings);
    ProofreadingWords += segment.Words;
   }
   Segments += 1;
  }

  private int SegmentCount() {
   return FileParts.Sum(fp => fp.Segments);
  }

  private int GetMatchLevel() {
   return 0;
  }

  private int GetLockedWords() {
   return 0;
  }
 }

 [Serializable()]
 public class ProjectSegmentAnalysis {
  public long SegmentId { get; set; }
  public long FileId { get; set; }
  public int Number { get; set; }
  public long? PackageId { get; set; }
  public int MatchLevel { get; set; }
  public int Words { get; set; }
  public bool IsContextMatch { get; set; }
  public bool IsRepetition { get; set; }
  public DateTime TranslationTime { get; set; }
  public double NormalizedWords {
   get {
    if (IsRepetition)
     return 0; // Repetitions are not visible on a ts table, and we don't want them to count towards a translator's total page allotment
    else if (IsContextMatch)
     return 0; // Context matches are not visible on a ts table, and we don't want them to count towards a translator's total page allotment
    else
     return (1 - (MatchLevel / 100.0)) * Words;
   }
  }

  public double GetNormalizedWords(ProjectSettings projectSettings) {
   if (projectSettings.tasksDontReview100Matches && MatchLevel == 100)
    return 0;
   else if (projectSettings.tasksDontReviewContextMatches && IsContextMatch)
    return 0;
   else
    return NormalizedWords;
  }

  public ProjectSegmentAnalysis() {
  }

  public ProjectSegmentAnalysis(DataRow drSegment)
   : this() {
   LoadDataRow(drSegment);
  }

  public void LoadDataRow(DataRow drSegment) {
   Number = (int)drSegment["SEGNO"];
   SegmentId = (long)drSegment["SEGID"];
   FileId = (long)drSegment["FILEID"];
   // Only MATCH and PCKID may be null. The other columns are unboxed directly and must hold
   // exactly int or long.
   MatchLevel = DBNull.Value.Equals(drSegment["MATCH"]) ? 0 : (int)drSegment["MATCH"];
   Words = (int)drSegment["WORDCNT"];
   if (DBNull.Value.Equals(drSegment["PCKID"]))
    PackageId = null;
   else
    PackageId = (long)drSegment["PCKID"];
   IsContextMatch = (int)drSegment["PERFECTMATCH"] == 1;
   IsRepetition = (int)drSegment["STATREP"] == 1;
   // The reset comes after every column is read, so a context match always has MatchLevel 0
   // whatever MATCH holds.
   if (IsContextMatch)
    MatchLevel = 0;
  }

  public override string ToString() {
   return string.Format("File: {0}, Segment: {1}, Words: {2}, Match: {3}", FileId, SegmentId, Words, MatchLevel);
  }

  public ProjectSegmentAnalysis Copy() {
   // Every member is a value type or a nullable value type, so the copy shares no state with the
   // original.
   return (ProjectSegmentAnalysis)this.MemberwiseClone();
  }

  public bool EligibleForTranslation(ProjectSettings settings) {
   // A 100% match that is also a repetition stays eligible, so its Words still reach
   // ProofreadingWords even though NormalizedWords gives it 0.
   if (settings.tasksDontReview100Matches && !IsRepetition && MatchLevel == 100)
    return false;
   else if (settings.tasksDontReviewContextMatches && IsContextMatch)
    return false;
   else
    return true;
  }
 }
}
