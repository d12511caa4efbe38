/*
 * Holds the full detail of one project and derives its work plan and money figures from that
 * detail. LoadDataRow fills the fields from a database row, keeping each date in a UTC field
 * behind a local-time property. CreatePackages splits each translator's allocated segments into
 * dated packages and assigns proofreaders to them. CreateCostEstimation, CreatePurchaseOrder and
 * CalculateOffer then price work by sorting segments into analysis ranges: repetitions, context
 * matches and match-level bands. Analysis, WorkAllocation, Team and Settings are shared by all of
 * these, so they must be set first, and purchase orders also need Packages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms.VisualStyles;
using System.Resources;

namespace VelleLio.Common
{
  /// <summary>
  /// An object containing details about a VelleLio(tm) project
  /// </summary>
  [Serializable()]
  public class ProjectDetails : Project
  {
    /// <summary>
    /// Backing field for TranslationMemories; the property reads and writes it with no other logic.
    /// </summary>
    private ProjectTranslationMemoryCollection _translationMemories;

    /// <summary>
    /// Initializes a new instance of the ProjectDetails class.
    /// </summary>
    public ProjectDetails() { }

    public long Creator { get; set; }
    public string CreatorName { get; set; }
    public long CreatorFirm { get; set; }
    public string CreatorFirmName { get; set; }
    public string OwnerFirmName { get; set; }
    public string OwnerEmail { get; set; }
    public long? Outsourcer { get; set; }
    public string OutsourcerName { get; set; }
    public long? OutsourcerFirm { get; set; }
    public string OutsourcerFirmName { get; set; }
    public long? MyClient { get; set; }
    public string MyClientName { get; set; }
    public long? OnHoldUser { get; set; }
    public DateTime? OnHoldDate { get; set; }

    /// <summary>
    /// True whenever OnHoldDate has a value, whether or not OnHoldUser is set; LoadDataRow sets or
    /// clears both together.
    /// </summary>
    public bool OnHoldHistory
    {
      get { return OnHoldDate.HasValue; }
    }

    /// <summary>
    /// Tri-state after LoadDataRow: null when the row has no BLOCKED column, false when the column
    /// is null, true when it holds a date.
    /// </summary>
    public bool? Blocked { get; set; }
    public long? BlockedBy { get; set; }

    /// <summary>
    /// UTC date when the project was blocked
    /// </summary>
    public DateTime? BlockDateUtc { get; set; }

    /// <summary>
    /// Date when the project was blocked (in local time)
    /// </summary>
    public DateTime? BlockDate
    {
      // Converts the stored UTC value with DateTime.ToLocalTime; a null UTC value gives null.
      get { return BlockDateUtc?.ToLocalTime(); }
      // The setter keeps only the UTC form, so BlockDateUtc is the single stored value and
      // BlockDate is always derived from it.
      set
      {
        if (!value.HasValue)
          BlockDateUtc = null;
        else
          BlockDateUtc = value.Value.ToUniversalTime();
      }
    }

    /// <summary>
    /// Read from PTMEMORY by LoadDataRow with a direct cast, so that column must not be null.
    /// </summary>
    public long DefaultTM { get; set; }

    /// <summary>
    /// These UTC fields are the stored values behind the matching local-time properties below; the
    /// local getters and setters convert on each access.
    /// </summary>
    public DateTime? OutsourceDateUtc { get; set; }
    public DateTime? OutsourceGrabDateUtc { get; set; }
    public DateTime? OutsourceReturnDateUtc { get; set; }
    public DateTime? CloseDateUtc { get; set; }
    public DateTime? ArchiveDateUtc { get; set; }

    /// <summary>
    /// Outsource date in RfD's timezone
    /// </summary>
    public DateTime? OutsourceDate
    {
      get
      {
        // A null UTC value maps straight to null, so the conversion below only ever sees a real
        // date.
        if (OutsourceDateUtc == null)
          return null;  

        // TimeZone.CurrentTimeZone uses the time zone of the machine running the code.
        return TimeZone.CurrentTimeZone.ToLocalTime(OutsourceDateUtc.Value);
      }

      set
      {
        // Clearing the local value clears the stored UTC value; any other value is converted to
        // UTC before it is stored.
        if (!value.HasValue) OutsourceDateUtc = null;
        else OutsourceDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value.Value);
      }
    }

    /// <summary>
    /// Date when requested was got by the outsourcer in RfD's timezoned
    /// </summary>
    public DateTime? OutsourceGrabDate
    {
      get
      {
        // Same pattern as OutsourceDate: null in, null out, otherwise conversion through the
        // machine's current time zone.
        if (OutsourceGrabDateUtc == null )
          return null;

        return TimeZone.CurrentTimeZone.ToLocalTime(OutsourceGrabDateUtc.Value);
      }

      set
      {
        if (!value.HasValue) OutsourceGrabDateUtc = null;
        else OutsourceGrabDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value.Value);
      }
    }

    /// <summary>
    /// Date when outsource returned the translations in local timezone
    /// </summary>
    public DateTime? OutsourceReturnDate
    {
      get
      {
        // Same null check and conversion as the other outsource dates.
        if (OutsourceReturnDateUtc == null)
          return null;

        return TimeZone.CurrentTimeZone.ToLocalTime(OutsourceReturnDateUtc.Value);
      }

      set
      {
        if (!value.HasValue) OutsourceReturnDateUtc = null;
        else OutsourceReturnDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value.Value);
      }
    }

    /// <summary>
    /// Date when the project was closed, in local timezone
    /// </summary>
    public DateTime? CloseDate
    {
      get
      {
        // Same null check and conversion as the other date properties.
        if (CloseDateUtc == null)
          return null;

        return TimeZone.CurrentTimeZone.ToLocalTime(CloseDateUtc.Value);
      }

      set
      {
        if (!value.HasValue) CloseDateUtc = null;
        else CloseDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value.Value);
      }
    }

    /// <summary>
    /// Date when the project was archived (retrieved for new TM data)
    /// </summary>
    public DateTime? ArchiveDate
    {
      get
      {
        // Same null check and conversion as the other date properties.
        if (ArchiveDateUtc == null) 
          return null;

        return TimeZone.CurrentTimeZone.ToLocalTime(ArchiveDateUtc.Value);
      }

      set
      {
        if (!value.HasValue) ArchiveDateUtc = null;
        else ArchiveDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value.Value);
      }
    }

    /// <summary>
    /// Set from the optional PSEGMAXLEN column; it stays unchanged when the row lacks that column.
    /// </summary>
    public int? TargetMaxLenght { get; set; }

    public ProjectSettings Settings { get; set; }

    public ProjectStorage Files { get; set; }

    /// <summary>
    /// Translation memories managed by the project
    /// </summary>
    public ProjectTranslationMemoryCollection TranslationMemories
    {
      get { return _translationMemories; }
      set
      {
        _translationMemories = value;
      }
    }

    public ProjectTerminologyRepositoryCollection TerminologyRepositories { get; set; }

    public ProjectAnalysis Analysis { get; set; }

    public ProjectTeam Team { get; set; }

    public ProjectWorkAllocation WorkAllocation { get; set; }

    public ProjectPackageCollection Packages { get; set; }

    public BindingList<ProjectCostItem> CostEstimation { get; set; }

    public BindingList<ProjectMemberCostItem> MembersCostEstimation { get; set; }

    public BindingList<ProjectFileCostItem> FilesCostEstimation { get; set; }

    /// <summary>
    /// XmlIgnore keeps Instructions out of XmlSerializer output, so it does not survive an XML
    /// round trip.
    /// </summary>
    [XmlIgnore]
    public BindingList<ProjectInstruction> Instructions { get; set; }

    public OfferCollection Offers { get; set; }

    /// <summary>
    /// Load details about the project
    /// </summary>
    /// <param name="drProject">A SqlDataRow containing details about the project</param>
    public override void LoadDataRow(System.Data.DataRow drProject)
    {
      // The base class loads its own fields first; the assignments below then set further
      // inherited members such as ManagerFirm and Owner.
      base.LoadDataRow(drProject);

      // Direct casts to long need a non-null Int64 value in each of these columns; a DBNull here
      // would make the cast throw.
      Creator = (long)drProject["PCREATOR"];
      // Names are built as last name, space, first name; a DBNull part adds an empty string, so a
      // missing person gives a lone space.
      CreatorName = drProject["CREATORLNAME"] + " " + drProject["CREATORFNAME"];
      CreatorFirm = (long)drProject["PCREATOR_CLI"];
      CreatorFirmName = drProject["CREATORCNAME"].ToString();
      ManagerFirm = (long)drProject["PMANAGER_CLI"];
      ManagerFirmName = drProject["MANAGERCNAME"].ToString();
      Owner = (long)drProject["POWNER"];
      OwnerName = drProject["OWNERLNAME"] + " " + drProject["OWNERFNAME"];
      OwnerFirm = (long)drProject["POWNER_CLI"];
      OwnerFirmName = drProject["OWNERCNAME"].ToString();
      DefaultTM = (long)drProject["PTMEMORY"];

      // Nullable links are checked for DBNull before casting, because casting DBNull to long would
      // throw.
      if (DBNull.Value.Equals(drProject["POUTSOURCER"]))
        Outsourcer = null;
      else
        Outsourcer = (long)drProject["POUTSOURCER"];

      // Built even when there is no outsourcer, giving a single space in that case.
      OutsourcerName = drProject["OUTSOURCERLNAME"] + " " + drProject["OUTSOURCERFNAME"];

      if (DBNull.Value.Equals(drProject["POUTSOURCER_CLI"]))
        OutsourcerFirm = null;
      else
        OutsourcerFirm = (long)drProject["POUTSOURCER_CLI"];

      OutsourcerFirmName = drProject["OUTSOURCERCNAME"].ToString();

      // Each date goes through its local-time setter, so the value from the row is treated as
      // local time and stored converted to UTC in the matching Utc field.
      if (DBNull.Value.Equals(drProject["POUTSOURCED"]))
        OutsourceDate = null;
      else
      {
        OutsourceDate = (DateTime)drProject["POUTSOURCED"];
      }

      if (DBNull.Value.Equals(drProject["POUTSOURCE_GOT"]))
        OutsourceGrabDate = null;
      else
      {
        OutsourceGrabDate = (DateTime)drProject["POUTSOURCE_GOT"];
      }

      if (DBNull.Value.Equals(drProject["POUTSOURCE_BACK"]))
        OutsourceReturnDate = null;
      else
      {
        OutsourceReturnDate = (DateTime)drProject["POUTSOURCE_BACK"];
      }

      if (DBNull.Value.Equals(drProject["PARCHIVED"]))
        ArchiveDate = null; 
      else
      {
        ArchiveDate = (DateTime)drProject["PARCHIVED"]; 
      }
      
      if (DBNull.Value.Equals(drProject["PCLOSED"]))
        CloseDate = null;
      else
      {
        CloseDate = (DateTime)drProject["PCLOSED"]; 
      }

      // When PMYCLIENT is null, MyClient and MyClientName keep whatever values they already had.
      if (!DBNull.Value.Equals(drProject["PMYCLIENT"]))
      {
        MyClient = (long)drProject["PMYCLIENT"];
        MyClientName = drProject["MYCLIENTNAME"].ToString();
      }

      // HELD and HOLDER are read as a pair: a hold date needs a non-null HOLDER, and no hold
      // clears both.
      if (!DBNull.Value.Equals(drProject["HELD"]))
      {
        OnHoldDate = (DateTime)drProject["HELD"];
        OnHoldUser = (long)drProject["HOLDER"];
      }
      else
      {
        OnHoldDate = null;
        OnHoldUser = null;
      }

      // BLOCKED is optional in the row; its presence is tested so rows without it can still load.
      if (drProject.Table.Columns.Contains("BLOCKED"))
      {
        if (!DBNull.Value.Equals(drProject["BLOCKED"]))
        {
          Blocked = true;
          BlockDate = (DateTime)drProject["BLOCKED"];
          BlockedBy = (long)drProject["BLOCKER"];
        }
        else
          Blocked = false;
      }
      else
        Blocked = null;

      if (drProject.Table.Columns.Contains("PSEGMAXLEN"))
      {
        // Null maps to null; otherwise the boxed value must be an int for the nullable cast to
        // work.
        TargetMaxLenght = DBNull.Value.Equals(drProject["PSEGMAXLEN"]) ? null : (int?)drProject["PSEGMAXLEN"];
      }
    }

    private void NotifyPropertyChanged(String propertyName)
    {
    }

    /// <summary>
    /// Return a copy of the current object
    /// </summary>
    public ProjectDetails Copy()
    {
      // MemberwiseClone makes a shallow copy, so collections and reference members such as
      // Settings, Team and Packages are shared between the copy and the original.
      return (ProjectDetails)this.MemberwiseClone();
    }

    /// <summary>
    /// Builds Packages from WorkAllocation, Analysis and Team, throwing if any of them is missing.
    /// Each translator's segments get a scheduled time from that translator's productivity and are
    /// cut into packages by day and by word count. Proofreaders and their dates are then copied
    /// onto the packages of their translators. The new collection replaces Packages only at the
    /// end, so a throw partway leaves the old Packages in place.
    /// </summary>
    public void CreatePackages()
    {
      // Validate
      if (Analysis == null)
        throw new Exception("There is no valid analysis for the project");

      if (WorkAllocation == null)
        throw new Exception("There is no valid work allocation for the project");

      if (Team == null)
        throw new Exception("Project team is not defined");

      //
      // Create translation packages
      //
      
      ProjectPackageCollection packages = new ProjectPackageCollection();
      // One counter across all translators, so package numbers run on through the whole project,
      // with translators ordered by worker name.
      int packageNumber = 1;

      // For each translator
      foreach (long translatorId in (from i in WorkAllocation.Items where i.Task == ProjectWorkTasks.Translation select i).OrderBy(i => i.WorkerName).Select(i => i.WorkerId).Distinct())
      {
        // Get the translation productivity of the translator
        int productivity = Team.Members.Single(t => t.Id == translatorId).TranslationProductivity;

        // Validate
        if (productivity == 0)
          throw new Exception("TranslatorId's productivity is 0");

        // MinValue marks "not set yet"; it takes the start date of the first work item that yields
        // segments.
        DateTime packageEndTime = DateTime.MinValue;
        // Collects all of this translator's segments in work-item start order; the split into
        // packages happens after every item is scheduled.
        List<ProjectSegmentAnalysis> workerSegments = new List<ProjectSegmentAnalysis>();

        // Gather translation dates and words
        foreach (ProjectWorkItem workItem in WorkAllocation.Items.Where(i => i.WorkerId == translatorId && i.Task == ProjectWorkTasks.Translation).OrderBy(i => i.StartDate))
        {
          // Items with no segments, or a null result, add nothing and do not move the package
          // start date.
          IEnumerable<ProjectSegmentAnalysis> segments = workItem.GetSegments(this.Analysis);
          
          if (segments == null)
            continue;

          // Ignore empty segments
          if (!segments.Any())
            continue;

          // Set the end time
          if (packageEndTime == DateTime.MinValue)
            packageEndTime = workItem.StartDate;
          
          // Estimate the end date for each segment
          DateTime currentSegmentTime = workItem.StartDate;
          // Each work item restarts the schedule at its own start date, so the gaps between items
          // are not filled.
          DateTime nextSegmentTime = workItem.StartDate;

          foreach (ProjectSegmentAnalysis segment in segments)
          {
            // The segment is stamped with its start time before the clock is moved past it.
            segment.TranslationTime = nextSegmentTime;
            workerSegments.Add(segment);

            // The duration is normalized words divided by productivity, passed to
            // TimeSpan.FromDays, so productivity acts as normalized words per day. Example: 4000
            // words at 2000 moves the clock 2 days on.
            nextSegmentTime += TimeSpan.FromDays(segment.GetNormalizedWords(this.Settings) / productivity);
          }
        }

        // Create packages
        ProjectPackage package = CreateNewPackage(packageEndTime.Date, packageNumber++, translatorId);
        package.TranslationEndDate = package.TranslationStartDate.AddDays(1).Subtract(TimeSpan.FromSeconds(1));

        // The first package covers the first scheduled day, ending at 23:59:59 of that day.
        foreach (ProjectSegmentAnalysis segment in workerSegments)
        {
          // A segment scheduled after the current package's end closes that package and opens one
          // covering the segment's own day.
          if (segment.TranslationTime > package.TranslationEndDate)
          {
            // The closed package is added as it is; its end date stays at the end of its day.
            packages.Add(package);
            package = CreateNewPackage(segment.TranslationTime.Date, packageNumber++, translatorId);
            package.TranslationEndDate = package.TranslationStartDate.AddDays(1).Subtract(TimeSpan.FromSeconds(1));
          }

          // Max words in package
          if (package.Words > Constants.MaxRealWordPackageSize)
          {
            // Word cap: the check reads Words before the current segment is added, so the package
            // already holding more than the maximum is closed and the segment starts a new one.
            packages.Add(package);
            // The split-off package keeps the same day window as the one it came from.
            DateTime sameStartTime = package.TranslationEndDate;
            package = CreateNewPackage(package.TranslationStartDate, packageNumber++, translatorId);
            package.TranslationEndDate = sameStartTime;
          }

          package.AddSegment(segment, this.Settings);
        }

        // Add pacakage if not empty
        if (package.Segments > 0)
        {
          // The last package ends when its final segment is estimated to finish, not at the end of
          // the day.
          packages.Add(package);
          // workerSegments is not empty here, because the package holds at least one segment.
          ProjectSegmentAnalysis lastSegment = workerSegments.Last();
          package.TranslationEndDate = lastSegment.TranslationTime + TimeSpan.FromDays(lastSegment.GetNormalizedWords(this.Settings) / productivity);
        }
      }

      //
      // Set dates and proofreader
      //
      foreach (ProjectTeamMember proofreader in from m in Team.Members where m.IsProofreader select m)
      {
        // Start/End time
        ProjectWorkItem workItem = WorkAllocation.Items.SingleOrDefault(w => w.Task == ProjectWorkTasks.Proofreading && w.WorkerId == proofreader.Id);

        // Proofreaders with no proofreading work item get no packages; SingleOrDefault throws if
        // one proofreader has more than one such item.
        if (workItem == null)
          continue;

        // Every package of each translator linked to this proofreader gets the proofreader's id
        // and the proofreading item's dates.
        foreach (ProjectTeamMember translator in Team.GetTranslatorsOfProofreader(proofreader))
        {
          foreach (ProjectPackage package in packages.Where(p => p.TranslatorId == translator.Id))
          {
            package.ProofreaderId = proofreader.Id;
            package.ProofreadingStartDate = workItem.StartDate;
            package.ProofreadingEndDate = workItem.EndDate;
          }
        }
      }

      // Set
      this.Packages = packages;
    }

    /// <summary>
    /// Opens an empty package for one translator whose start and end are both the given date;
    /// callers then widen the end date.
    /// </summary>
    private ProjectPackage CreateNewPackage(DateTime startDate, int packageNumber, long translatorId)
    {
      ProjectPackage package = new ProjectPackage(this);
      package.TranslationStartDate = startDate;
      package.TranslationEndDate = startDate;
      package.Words = 0;
      package.TranslationWords = 0;
      package.Number = packageNumber;
      package.TranslatorId = translatorId;

      return package;
    }

    /// <summary>
    /// Create the collections tha contain details about project cost for members and files
    /// </summary>
    public void CreateCostEstimation(DataTable dtCurrencies)
    {
      // Validate
      if (WorkAllocation == null)
        return;

      // With no allocation items nothing is built, and any earlier estimations stay as they were.
      if (WorkAllocation.Items.Count == 0)
        return;

      // Members
      MembersCostEstimation = CreateMemberCostEstimation(dtCurrencies);
      // The file estimation is built from the same allocation, but only the member estimation
      // feeds the totals below.
      FilesCostEstimation = CreateFileCostEstimation(dtCurrencies);

      // Create total cost estimation 
      CostEstimation = new BindingList<ProjectCostItem>();

      // Totals group member cost lines by task and then by worker, giving one line per pair with
      // the amounts summed.
      if (MembersCostEstimation.Any())
      {
        foreach (ProjectWorkTasks task in (from c in MembersCostEstimation select c.Task).Distinct())
        {
          foreach (long workerId in (from c in MembersCostEstimation where c.Task == task select c.WorkerId).Distinct())
          {
            ProjectCostItem item = new ProjectCostItem();
            // Example: translation lines of 30 and 12.5 for one worker give a single total line of
            // 42.5.
            item.Amount = (from c in MembersCostEstimation
                           where c.Task == task && c.WorkerId == workerId
                           select c.Amount).Sum();
            // Currency, short code and name come from the first matching line; the lines are
            // assumed to agree because each worker has one currency.
            item.CurrencyId = (from c in MembersCostEstimation
                               where c.Task == task && c.WorkerId == workerId
                               select c.CurrencyId).First();
            item.CurrencyShort = (from c in MembersCostEstimation
                                  where c.Task == task && c.WorkerId == workerId
                                  select c.CurrencyShort).First();

            item.Task = task;
            item.WorkerId = workerId;
            item.WorkerName = (from c in MembersCostEstimation
                               where c.Task == task && c.WorkerId == workerId
                               select c.WorkerName).First();

            CostEstimation.Add(item);
          }
        }
      }
    }

    /// <summary>
    /// Create cost and income estimation for project members
    /// </summary>
    private BindingList<ProjectMemberCostItem> CreateMemberCostEstimation(DataTable dtCurrencies)
    {
      // Translation lines are per translator and per analysis range. Review lines, when
      // proofreading is on, are two per proofreader: high matches and the rest.
      BindingList<ProjectMemberCostItem> costs = new BindingList<ProjectMemberCostItem>();

      //
      // Translation cost
      //
      foreach (ProjectTeamMember worker in Team.GetMembersByRole(ProjectMemberRoles.Translation))
      {
        // DataTable.Select filters on CURRID; indexing [0] throws when the worker's currency is
        // not in the table.
        string currencyShort = dtCurrencies.Select("CURRID=" + worker.CurrencyId)[0]["CURRSHORT"].ToString();

        // Get files by worker
        foreach (ProjectWorkItem item in WorkAllocation.Items.Where(i => i.Task == ProjectWorkTasks.Translation &&
                                                                          i.WorkerId == worker.Id))
        {
          // A null segment result skips that work item.
          IEnumerable<ProjectSegmentAnalysis> segments = item.GetSegments(this.Analysis);

          if (segments == null)
            continue;

          // Iterate analysis bands
          foreach (ProjectAnalysisRange range in Analysis.Ranges.OrderByDescending(r => r.MinValue))
          {
            // Get membercostitem
            ProjectMemberCostItem itemCost = costs.SingleOrDefault(i => i.WorkerId == worker.Id && i.Task == ProjectWorkTasks.Translation &&
                                                                            i.MatchRange == range.ToString());

            // Cost lines are keyed by worker, task and range text, so several work items of one
            // translator add into the same line.
            if (itemCost == null)
            {
              itemCost = new ProjectMemberCostItem()
              {
                WorkerId = worker.Id,
                WorkerName = worker.Name
              };
              itemCost.CurrencyShort = currencyShort;
              itemCost.CurrencyId = worker.CurrencyId.Value;
              itemCost.MatchRange = range.ToString();
              itemCost.Task = ProjectWorkTasks.Translation;

              costs.Add(itemCost);
            }

            int words = 0;

            // Fetch segments by range
            IEnumerable<ProjectSegmentAnalysis> rangeSegments = null;
            // Bucket rules: repetitions go only to the repetition range and context matches only
            // to the context range. All other segments fall in a match-level band, so each segment
            // is counted once as long as the bands do not overlap.
            if (range.IsRepetitionRange)
              rangeSegments = segments.Where(s => s.IsRepetition);
            else if (range.IsContextRange)
              rangeSegments = segments.Where(s => s.IsContextMatch && !s.IsRepetition);
            else
              rangeSegments = segments.Where(s => s.MatchLevel >= range.MinValue && s.MatchLevel <= range.MaxValue
                                                  && !s.IsContextMatch && !s.IsRepetition);

            // Sum on an empty sequence would return 0 anyway; the Any check only skips that call.
            if (rangeSegments.Any())
              words = rangeSegments.Sum(s => s.Words);

            // Words are counted even for ranges the settings exclude below, so the line shows the
            // volume at zero cost.
            itemCost.Words += words;

            // Apply discounts
            if (range.IsContextRange && this.Settings.tasksDontReviewContextMatches)
            {
              // Excluded context matches zero the whole line, including amounts added for earlier
              // work items, and continue skips the pricing.
              itemCost.Amount = 0;
              itemCost.RatePerWord = 0;
              continue;
            }

            // The same exclusion applies to the 100% range when 100% matches are not reviewed.
            if (range.Is100Range && this.Settings.tasksDontReview100Matches)
            {
              itemCost.Amount = 0;
              itemCost.RatePerWord = 0;
              continue;
            }

            // Amount grows by the discounted price of this item's words; RatePerWord is the
            // discounted rate, rewritten on each pass with the same value.
            itemCost.Amount += range.ApplyDiscount(words * worker.TranslationRate);
            itemCost.RatePerWord = range.ApplyDiscount(worker.TranslationRate);
          }
        }
      }

      //
      // Review cost
      //
      if (Settings.tasksProofreading)
      {
        // Review covers every translation work item of the translators linked to each proofreader.
        foreach (ProjectTeamMember worker in Team.GetMembersByRole(ProjectMemberRoles.Proofreading))
        {
          // Same currency lookup as for translators; it throws if the currency is missing.
          string currencyShort = dtCurrencies.Select("CURRID=" + worker.CurrencyId)[0]["CURRSHORT"].ToString();

          // Get files by worker
          IEnumerable<ProjectTeamMember> translators = Team.GetTranslatorsOfProofreader(worker);

          // Proofreaders with no linked translators, or whose translators have no work items, get
          // no lines.
          if (!translators.Any())
            continue;

          // Get every translation item related to the reviewer
          List<ProjectWorkItem> items = new List<ProjectWorkItem>();
          foreach (ProjectTeamMember translator in translators)
            items.AddRange(WorkAllocation.Items.Where(i => i.WorkerId == translator.Id && i.Task == ProjectWorkTasks.Translation));

          // Validate
          if (!items.Any())
            continue;

          // Get segments by translator
          List<ProjectSegmentAnalysis> segments = new List<ProjectSegmentAnalysis>();
          // Segments from all of those work items are pooled, so the proofreader's lines cover
          // every linked translator together.
          foreach (ProjectWorkItem item in items)
            segments.AddRange(item.GetSegments(this.Analysis));

          // Create cost item for context and 100 match segments
          ProjectMemberCostItem itemContextFull = new ProjectMemberCostItem()
          {
            WorkerId = worker.Id,
            WorkerName = worker.Name
          };
          itemContextFull.CurrencyShort = currencyShort;
          itemContextFull.CurrencyId = worker.CurrencyId.Value;
          // These range texts are fixed labels; they do not come from Analysis.Ranges.
          itemContextFull.MatchRange = "Context & 100% match";
          itemContextFull.Task = ProjectWorkTasks.Proofreading;

          // Create item for non-repetition and NoMatch segments
          ProjectMemberCostItem itemNoMatch = new ProjectMemberCostItem()
          {
            WorkerId = worker.Id,
            WorkerName = worker.Name
          };
          itemNoMatch.CurrencyShort = currencyShort;
          itemNoMatch.CurrencyId = worker.CurrencyId.Value;
          itemNoMatch.MatchRange = "Low match & NoMatch";
          itemNoMatch.Task = ProjectWorkTasks.Proofreading;
          
          // Gather information
          int totalWords = segments.Sum(s => s.Words);
          // 100% matches and context matches exclude repetitions, as in the translation buckets.
          int words100 = segments.Where(s => s.MatchLevel == 100 && !s.IsRepetition && !s.IsContextMatch).Sum(s => s.Words);
          int wordsContext = segments.Where(s => s.IsContextMatch && !s.IsRepetition).Sum(s => s.Words);
          // Everything else, fuzzy matches, no matches and repetitions, is billed at the full
          // rate. Example: 1000 words with 200 at 100% and 100 in context gives 700 here.
          int wordsOthers = totalWords - words100 - wordsContext;

          // Set default rates
          itemContextFull.RatePerWord = worker.ProofreadingRate * (100 - Settings.discountReview100Context) / 100;
          // The high-match line uses the rate cut by discountReview100Context. Example: rate 0.05
          // with discount 30 gives 0.05 × 70 / 100 = 0.035.
          itemNoMatch.RatePerWord = worker.ProofreadingRate;

          // Set cost data
          itemNoMatch.Words = wordsOthers;
          itemNoMatch.Amount = wordsOthers * itemNoMatch.RatePerWord;

          int words = 0;
          // Only match types that are reviewed count toward the high-match line; skipped ones are
          // dropped, not moved to the low-match line.
          if (!Settings.tasksDontReview100Matches)
            words += words100;
          if (!Settings.tasksDontReviewContextMatches)
            words += wordsContext;

          // Both lines are added even when their word count is zero.
          itemContextFull.Words = words;
          itemContextFull.Amount = words * itemContextFull.RatePerWord;

          // Add items
          costs.Add(itemNoMatch);
          costs.Add(itemContextFull);
        }
      }

      return costs;
    }

    /// <summary>
    /// Create cost and income estimation for project files
    /// </summary>
    private BindingList<ProjectFileCostItem> CreateFileCostEstimation(DataTable dtCurrencies)
    {
      // Lines are per included document, keyed by worker, task and file id. Translation lines add
      // up across work items, while proofreading lines are recomputed from the file analysis.
      BindingList<ProjectFileCostItem> costs = new BindingList<ProjectFileCostItem>();

      //
      // Translation cost
      //
      foreach (ProjectDocumentFile file in Files.GetIncludedDocuments())
      {
        // Proofreader ids of every translator who worked on this file; duplicates are removed
        // before the proofreading pass.
        List<long> proofreaders = new List<long>();

        // Get array of items
        foreach (ProjectWorkItem item in WorkAllocation.Items.Where(i => i.FileId == file.Id && i.Task == ProjectWorkTasks.Translation))
        {
          // Get worker details
          ProjectTeamMember translator = Team.Members.SingleOrDefault(t => t.Id == item.WorkerId);
          // Work items whose worker is not a team member are skipped.
          if (translator == null)
            continue;

          // The currency lookup throws if the translator's currency is missing from the table.
          string currencyShort = dtCurrencies.Select("CURRID=" + translator.CurrencyId)[0]["CURRSHORT"].ToString();

          // Only translators with a proofreader set add a proofreading line for this file.
          if (translator.Proofreader.HasValue)
            proofreaders.Add(translator.Proofreader.Value);

          // Get or create file cost item
          ProjectFileCostItem itemCost = costs.SingleOrDefault(i => i.WorkerId == translator.Id && i.Task == ProjectWorkTasks.Translation &&
                                                            i.FileId == file.Id);

          // Several work items of one translator on one file share a single line.
          if (itemCost == null)
          {
            itemCost = new ProjectFileCostItem()
            {
              WorkerId = translator.Id,
              WorkerName = translator.Name
            };
            itemCost.Currency = currencyShort;
            itemCost.FileId = file.Id;
            itemCost.FileName = file.Name;
            itemCost.Task = ProjectWorkTasks.Translation;
            itemCost.RatePerWord = translator.TranslationRate;
            costs.Add(itemCost);
          }

          // Words come from the work item's own count, while Amount below comes from the segments'
          // match bands.
          itemCost.Words += item.WordsForTranslation;

          // 
          // Discounts by range
          // 
          IEnumerable<ProjectSegmentAnalysis> segments = item.GetSegments(this.Analysis);

          // Apply ranges
          foreach (ProjectAnalysisRange range in this.Analysis.Ranges)
          {
            // Bands here use match level only, with no split for repetitions or context matches as
            // in the member estimation.
            int words = segments.Where(s => s.MatchLevel >= range.MinValue && s.MatchLevel <= range.MaxValue).Sum(s => s.Words);

            // Each band adds its discounted price to the line.
            itemCost.Amount += range.ApplyDiscount(words * translator.TranslationRate);
          }
        }

        // 
        // Proofreading
        // 
        foreach (long proofreaderId in proofreaders.Distinct())
        {
          // Proofreader ids not found in the team are skipped.
          ProjectTeamMember proofreader = Team.Members.SingleOrDefault(t => t.Id == proofreaderId);
          if (proofreader == null)
            continue;

          // Get file details
          ProjectFileAnalysis fileAnalysis = Analysis.Files.SingleOrDefault(f => f.FileId == file.Id);
          // Files with no entry in the analysis get no proofreading line.
          if (fileAnalysis == null)
            continue;

          // Create/get item
          string currencyShort = dtCurrencies.Select("CURRID=" + proofreader.CurrencyId)[0]["CURRSHORT"].ToString();
          // One proofreading line per proofreader and file, created on first use.
          ProjectFileCostItem itemCost = costs.SingleOrDefault(i => i.WorkerId == proofreaderId && i.Task == ProjectWorkTasks.Proofreading &&
                                                                      i.FileId == file.Id);

          if (itemCost == null)
          {
            itemCost = new ProjectFileCostItem()
            {
              WorkerId = proofreader.Id,
              WorkerName = proofreader.Name
            };
            itemCost.Currency = currencyShort;
            itemCost.FileId = file.Id;
            itemCost.FileName = file.Name;
            itemCost.Task = ProjectWorkTasks.Proofreading;
            itemCost.RatePerWord = proofreader.ProofreadingRate;
            costs.Add(itemCost);
          }

          // Words are assigned, not added, so the line always reflects the file's current count
          // from GetNotLockedWords.
          itemCost.Words = fileAnalysis.GetNotLockedWords(1, this.Settings);
          // Proofreading is priced at the full rate with no match discount.
          itemCost.Amount = itemCost.Words * proofreader.ProofreadingRate;
        }
      }

      return costs;
    }

    /// <summary>
    /// Create a purchase order based in the work assigned to a project member
    /// </summary>
    public PurchaseOrder CreatePurchaseOrder(long workerId, ProjectWorkTasks task)
    {
      // Validate members
      if (WorkAllocation == null)
        return null;

      if (Analysis == null)
        return null;

      if (Analysis.Files == null)
        return null;

      if (Packages == null)
        return null;

      // Positions run on across all packages and ranges, so items in one order are numbered 1, 2,
      // 3 and onward without gaps.
      int itemNumber = 1;

      // Only translation and proofreading produce an order; any other task returns null.
      if (task == ProjectWorkTasks.Translation)
      {
        // The worker must be a translator for a translation order; otherwise the result is null.
        ProjectTeamMember member = Team.GetMemberById(workerId);

        if (!member.IsTranslator)
          return null;

        PurchaseOrder po = new PurchaseOrder();
        po.WorkerId = workerId;
        po.ProjectId = this.Id;
        po.Date = DateTime.Now;
        po.Amount = 0;
        po.Words = 0;
        po.CurrencyId = member.CurrencyId.Value;
        // An order for the project manager's own work starts as already confirmed. All others
        // start waiting for the worker.
        po.WorkState = workerId == this.Manager ? WorkStates.Confirmed : WorkStates.Waiting;
        po.Task = ProjectWorkTasks.Translation;
        po.Rate = member.TranslationRate;
        
        // Iterate packes for the current translator
        foreach (ProjectPackage package in Packages.Where(p => p.TranslatorId == workerId))
        {
          // A package's segments are gathered from its file parts; Single throws if a part's file
          // is missing from the analysis or appears twice.
          List<ProjectSegmentAnalysis> segments = new List<ProjectSegmentAnalysis>();

          // Iterate file parts
          foreach (ProjectFilePart part in package.FileParts)
            segments.AddRange(Analysis.Files.Single(f => f.FileId == part.FileId).GetSegments(part.StartSegment, part.Segments));

          // Iterate analysis bands
          foreach (ProjectAnalysisRange range in Analysis.Ranges.OrderByDescending(r => r.MinValue))
          {
            // One item per range for each package, in descending MinValue order.
            PurchaseOrderItem item = new PurchaseOrderItem();
            item.EndDate = package.TranslationEndDate;
            item.StartDate = package.TranslationStartDate;
            item.Position = itemNumber++;
            item.PackageId = package.Id;

            // A range excluded by the settings still gets an item, with 0 words and a 100%
            // discount, and adds nothing to the amount.
            if (range.IsContextRange)
            {
              item.Description = "incontext";

              if (this.Settings.tasksDontReviewContextMatches)
              {
                item.Words = 0;
                item.Discount = 100;
              }
              else
              {
                item.Words = segments.Where(s => s.IsContextMatch && !s.IsRepetition).Sum(s => s.Words);
                item.Discount = range.Discount;
                po.Amount += range.ApplyDiscount(item.Words * member.TranslationRate);
              }
            }
            else if (range.Is100Range)
            {
              item.Description = "100";

              if (this.Settings.tasksDontReview100Matches)
              {
                item.Words = 0;
                item.Discount = 100;
              }
              else
              {
                item.Words = segments.Where(s => s.MatchLevel == 100 && !s.IsRepetition && !s.IsContextMatch).Sum(s => s.Words);
                item.Discount = range.Discount;
                po.Amount += range.ApplyDiscount(item.Words * member.TranslationRate);
              }
            }
            else if (range.IsRepetitionRange)
            {
              // Repetitions are taken from all match levels and are always priced, as no setting
              // excludes them.
              item.Words = segments.Where(s => s.IsRepetition).Sum(s => s.Words);
              item.Discount = range.Discount;
              po.Amount += range.ApplyDiscount(item.Words * member.TranslationRate);
              item.Description = "reps";
            }
            else
            {
              // The rest fall in a match-level band that leaves out context matches and
              // repetitions, as in the cost estimation.
              item.Words = segments.Where(s => s.MatchLevel >= range.MinValue && s.MatchLevel <= range.MaxValue
                                                  && !s.IsContextMatch && !s.IsRepetition).Sum(s => s.Words);
              item.Discount = range.Discount;
              po.Amount += range.ApplyDiscount(item.Words * member.TranslationRate);
              item.Description = range.Range;
            }

            // The order's word total includes every item, and its amount the discounted price of
            // each.
            po.Words += item.Words;
            po.AddItem(item);
            // Once the item is added, its dates become the worker's availability window, replacing
            // the package dates set above.
            item.StartDate = this.Team.GetMemberById(workerId).AvailabilityStart;
            item.EndDate = item.StartDate + this.Team.GetMemberById(workerId).Availability;
          }
        }

        // Do not include zero-items
        if (po.Items.Count() == 0)
          return null;

        // With at least one package and one range, the order has items at this point.
        return po;
      }
      else if (task == ProjectWorkTasks.Proofreading)
      {
        // The worker must be a proofreader; otherwise the result is null.
        ProjectTeamMember member = Team.GetMemberById(workerId);

        // Validate
        if (!member.IsProofreader)
          return null;

        PurchaseOrder po = new PurchaseOrder();
        po.WorkerId = workerId;
        po.ProjectId = this.Id;
        po.Date = DateTime.Now;
        po.Amount = 0;
        po.Words = 0;
        po.CurrencyId = member.CurrencyId.Value;
        // Same rule for the manager's own work as in the translation order.
        po.WorkState = workerId == this.Manager ? WorkStates.Confirmed : WorkStates.Waiting;
        po.Task = ProjectWorkTasks.Proofreading;
        po.Rate = member.ProofreadingRate;

        // Segments from all of this proofreader's packages are pooled into one order with two
        // items.
        List<ProjectSegmentAnalysis> segments = new List<ProjectSegmentAnalysis>();
        // The dates from the last matching package win, as each package overwrites them.
        DateTime startDate = DateTime.MinValue;
        DateTime endDate = DateTime.MinValue;
        
        // Iterate packes for the current translator
        foreach (ProjectPackage package in Packages.Where(p => p.ProofreaderId == workerId))
        {
          // Iterate file parts
          foreach (ProjectFilePart part in package.FileParts)
            segments.AddRange(Analysis.Files.Single(f => f.FileId == part.FileId).GetSegments(part.StartSegment, part.Segments));

          // The dates come from the proofreading work item copied onto the packages by
          // CreatePackages.
          startDate = package.ProofreadingStartDate;
          endDate = package.ProofreadingEndDate;
        }

        // Do not include zero-items
        if (!segments.Any())
          return null;
        
        // Include context and 100 matches
        PurchaseOrderItem item = new PurchaseOrderItem();
        // These dates are replaced below by the worker's availability window.
        item.EndDate = endDate;
        item.StartDate = startDate;
        // The high-match item is always discounted by discountReview100Context; only its words
        // depend on the settings.
        item.Discount = Settings.discountReview100Context;
        item.Words = 0;
        item.Position = itemNumber++;
        item.Description = "highmatch";

        // Include context matches?
        if (!this.Settings.tasksDontReviewContextMatches)
          item.Words += segments.Where(s => s.IsContextMatch && !s.IsRepetition).Sum(s => s.Words);

        // Include 100 matches?
        if (!this.Settings.tasksDontReview100Matches)
          item.Words += segments.Where(s => s.MatchLevel == 100 && !s.IsRepetition && !s.IsContextMatch).Sum(s => s.Words);

        // Dividing by 100d gives a fractional discount. Example: 1000 words, discount 30, rate
        // 0.04 gives 1000 × 0.7 × 0.04 = 28.
        po.Amount += item.Words * (1 - item.Discount / 100d) * member.ProofreadingRate;
        po.Words += item.Words;
        // As in translation orders, item dates are set to the worker's availability window.
        item.StartDate = this.Team.GetMemberById(workerId).AvailabilityStart;
        item.EndDate = item.StartDate + this.Team.GetMemberById(workerId).Availability;
        po.AddItem(item);

        // Low match and No match
        item = new PurchaseOrderItem();
        item.EndDate = endDate;
        item.StartDate = startDate;
        // Counts words that are neither context matches nor at 100% or above, plus all
        // repetitions, priced at the full rate.
        item.Words = segments.Where(s => !(s.IsContextMatch || s.MatchLevel >= 100) || s.IsRepetition).Sum(s => s.Words);
        item.Position = itemNumber++;
        item.Description = "lowmatch";
        // The low-match item is never discounted.
        po.Amount += item.Words * member.ProofreadingRate;
        po.Words += item.Words;
        item.StartDate = this.Team.GetMemberById(workerId).AvailabilityStart;
        item.EndDate = item.StartDate + this.Team.GetMemberById(workerId).Availability;
        po.AddItem(item);

        // Do not include zero-items
        if (po.Items.Count() == 0)
          return null;
        
        return po;
      }
      else
        return null;
    }

    /// <summary>
    /// Uses empty descriptions, which makes every line keep its default text.
    /// </summary>
    public void CalculateOffer(Offer offer)
    {
      this.CalculateOffer(offer, "", "", "", "", "", "", "");
    }

    /// <summary>
    /// Rebuilds the offer's analysis lines from every file's segments at the offer's own rates,
    /// then recomputes offer.Total. A non-empty description argument replaces the default text of
    /// the matching line.
    /// </summary>
    public void CalculateOffer(
      Offer offer, 
      string descTranslationRepetition,
      string descTranslationContext,
      string descTranslation100,
      string descTranslationNoMatch,
      string descProofreadingContext,
      string descProofreading100,
      string descProofreadingLowMatch
     )
    {
      // Lines are rebuilt from scratch, so calling this again does not duplicate them.
      offer.Analysis.Clear();
      // SelectMany is lazy, so each query below enumerates the file analyses again.
      IEnumerable<ProjectSegmentAnalysis> segments = this.Analysis.Files.SelectMany(fa => fa.SegmentsAnalysis);

      // Translation analysis
      int itemNumber = 1;
      // One translation line per range, numbered from 1 in descending MinValue order.
      foreach (ProjectAnalysisRange range in this.Analysis.Ranges.OrderByDescending(r => r.MinValue))
      {
        OfferAnalysisItem volume = new OfferAnalysisItem();
        volume.Number = itemNumber++;
        volume.Task = ProjectWorkTasks.Translation;
        volume.Price = offer.TranslationRate;

        // Bucket rules match the member cost estimation, so each segment lands in one range.
        int words = 0;

        // Fetch segments by range
        IEnumerable<ProjectSegmentAnalysis> rangeSegments = null;
        if (range.IsRepetitionRange)
          rangeSegments = segments.Where(s => s.IsRepetition);
        else if (range.IsContextRange)
          rangeSegments = segments.Where(s => s.IsContextMatch && !s.IsRepetition);
        else
          rangeSegments = segments.Where(s => s.MatchLevel >= range.MinValue && s.MatchLevel <= range.MaxValue
                                                && !s.IsContextMatch && !s.IsRepetition);

        if (rangeSegments.Any())
          words = rangeSegments.Sum(s => s.Words);

        // Excluded ranges still show their words; the exclusion is expressed only as a 100%
        // discount.
        volume.Words += words;

        // Skipping context or 100% review makes that line fully discounted instead of using the
        // range discount.
        if (range.IsContextRange && this.Settings.tasksDontReviewContextMatches)
        {
          volume.Discount = 100;
        }
        else
        if (range.Is100Range && this.Settings.tasksDontReview100Matches)
        {
          volume.Discount = 100;
        }
        else
          volume.Discount = range.Discount;

        // The range text is the default description; each later non-empty custom text for a
        // matching range type replaces it, so the last matching check wins.
        volume.Description = range.Range;
        // Custom texts are compared with "", so a null argument counts as set and would replace
        // the description.
        if (range.IsRepetitionRange && descTranslationRepetition != "") volume.Description = descTranslationRepetition;
        if (range.IsContextRange && descTranslationContext != "") volume.Description = descTranslationContext;
        if (range.Is100Range && descTranslation100 != "") volume.Description = descTranslation100;
        if (range.IsNoMatchRange && descTranslationNoMatch != "") volume.Description = descTranslationNoMatch;

        offer.Analysis.Add(volume);
      }

      // Proofreading
      if (this.Settings.tasksProofreading)
      {
        // Three proofreading lines numbered 1 to 3, numbered on their own and not after the
        // translation lines.
        OfferAnalysisItem contextFuzzyMatches = new OfferAnalysisItem();
        contextFuzzyMatches.Task = ProjectWorkTasks.Proofreading;
        contextFuzzyMatches.Number = 1;
        contextFuzzyMatches.Price = offer.ProofreadingRate;

        OfferAnalysisItem fullMatches = new OfferAnalysisItem();
        fullMatches.Task = ProjectWorkTasks.Proofreading;
        fullMatches.Number = 2;
        fullMatches.Price = offer.ProofreadingRate;

        OfferAnalysisItem noMatches = new OfferAnalysisItem();
        noMatches.Task = ProjectWorkTasks.Proofreading;
        noMatches.Number = 3;
        noMatches.Price = offer.ProofreadingRate;
        
        // The word split matches the member review estimation: 100% and context words exclude
        // repetitions, and the remainder goes to the no-match line.
        int totalWords = segments.Sum(s => s.Words);
        int words100 = segments.Where(s => s.MatchLevel == 100 && !s.IsRepetition && !s.IsContextMatch).Sum(s => s.Words);
        int wordsContext = segments.Where(s => s.IsContextMatch && !s.IsRepetition).Sum(s => s.Words);
        // Example: 5000 total words with 1000 at 100% and 500 in context leaves 3500 for the
        // low-match line.
        int wordsOthers = totalWords - words100 - wordsContext;

        noMatches.Words = wordsOthers;
        fullMatches.Words = words100;
        contextFuzzyMatches.Words = wordsContext;

        // The low-match line is never discounted.
        noMatches.Discount = 0;

        // Unlike the member estimation, skipped 100% and context words stay in their lines and are
        // fully discounted instead of dropped.
        if (Settings.tasksDontReview100Matches)
          fullMatches.Discount = 100;
        else
          fullMatches.Discount = Settings.discountReview100Context;

        if (Settings.tasksDontReviewContextMatches)
          contextFuzzyMatches.Discount = 100;
        else
          contextFuzzyMatches.Discount = Settings.discountReview100Context;

        noMatches.Price = offer.ProofreadingRate;
        contextFuzzyMatches.Price = offer.ProofreadingRate;
        fullMatches.Price = offer.ProofreadingRate;

        // Default labels are used when no custom text is given.
        contextFuzzyMatches.Description = (descProofreadingContext == "") ? "Context" : descProofreadingContext;
        fullMatches.Description = (descProofreading100 == "") ? "100%" : descProofreading100;
        noMatches.Description = (descProofreadingLowMatch == "") ? "Low match" : descProofreadingLowMatch;

        offer.Analysis.Add(contextFuzzyMatches);
        offer.Analysis.Add(fullMatches);
        offer.Analysis.Add(noMatches);
      }
              
      // The total is computed only after the analysis lines are rebuilt, from the four totals the
      // offer itself exposes.
      offer.Total = (offer.TranslationTotal) + (offer.ProofreadingTotal) + (offer.AdditionaItemsSalesTotal) +(offer.ProjectManagementTotal);
    }
  }
}
