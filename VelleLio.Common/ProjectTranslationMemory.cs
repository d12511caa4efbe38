/*
 * Extends a translation memory with the settings it carries when attached to a project: a
 * priority, four penalty values, an entry count and several flags. Each instance starts from fixed
 * defaults, then either receives project values from a data row through LoadProjectAttachedDataRow
 * or takes them from another instance through CopyFrom. Copy gives a shallow clone, so any
 * reference-typed members end up shared between the two objects.
 */
using System.Data;


#nullable disable
namespace VelleLio.Common
{
  [System.Serializable]
  public class ProjectTranslationMemory : TranslationMemory
  {
    private bool _inProject;
    private int _priority;
    private int _referencePenalty;
    private int _domainPenalty;
    private int _tagsPenalty;
    private int _multiplePenalty;
    private int _entries;
    private bool _passedWithProject;
    private bool _matchesProject;
    private bool _projectDefault;
    private bool _strictLanguageMatch;

    public bool InProject
    {
      get => this._inProject;
      set => this._inProject = value;
    }

    public bool MatchesProject
    {
      get => this._matchesProject;
      set => this._matchesProject = value;
    }

    public bool ProjectDefault
    {
      get => this._projectDefault;
      set => this._projectDefault = value;
    }

    public bool PassedWithProject
    {
      get => this._passedWithProject;
      set => this._passedWithProject = value;
    }

    public bool StrictLanguageMatch
    {
      get => this._strictLanguageMatch;
      set => this._strictLanguageMatch = value;
    }

    public int Priority
    {
      get => this._priority;
      set => this._priority = value;
    }

    public int ReferencePenalty
    {
      get => this._referencePenalty;
      set => this._referencePenalty = value;
    }

    public int DomainPenalty
    {
      get => this._domainPenalty;
      set => this._domainPenalty = value;
    }

    public int TagsPenalty
    {
      get => this._tagsPenalty;
      set => this._tagsPenalty = value;
    }

    public int MultiplePenalty
    {
      get => this._multiplePenalty;
      set => this._multiplePenalty = value;
    }

    public int Entries
    {
      get => this._entries;
      set => this._entries = value;
    }

    /// <summary>
    /// Leaves ReferencePenalty, DomainPenalty, MultiplePenalty and Entries at their zero field
    /// defaults, so both constructors reach the same project state: priority 2, tags penalty 1, all
    /// else zero or false.
    /// </summary>
    public ProjectTranslationMemory()
    {
      this.InProject = false;
      this.MatchesProject = false;
      this.ProjectDefault = false;
      this.PassedWithProject = false;
      this.StrictLanguageMatch = false;
      this.Priority = 2;
      this.TagsPenalty = 1;
    }

    /// <summary>
    /// The row goes only to the base class; the project fields are reset to defaults here whatever
    /// the row holds.
    /// </summary>
    public ProjectTranslationMemory(DataRow drTranslationMemory)
      : base(drTranslationMemory)
    {
      this.InProject = false;
      this.Priority = 2;
      this.ReferencePenalty = 0;
      this.MultiplePenalty = 0;
      this.DomainPenalty = 0;
      this.TagsPenalty = 1;
      this.PassedWithProject = false;
      this.StrictLanguageMatch = false;
      this.ProjectDefault = false;
      this.Entries = 0;
    }

    public ProjectTranslationMemory Copy() => (ProjectTranslationMemory) this.MemberwiseClone();

    /// <summary>
    /// Base fields are copied from any TranslationMemory, but the project fields only when the
    /// source is also a ProjectTranslationMemory; otherwise this instance keeps its own project
    /// values.
    /// </summary>
    public override void CopyFrom(TranslationMemory source)
    {
      base.CopyFrom(source);
      if (!(source is ProjectTranslationMemory))
        return;
      ProjectTranslationMemory translationMemory = (ProjectTranslationMemory) source;
      this._domainPenalty = translationMemory._domainPenalty;
      this._inProject = translationMemory._inProject;
      this._multiplePenalty = translationMemory._multiplePenalty;
      this._priority = translationMemory._priority;
      this._referencePenalty = translationMemory._referencePenalty;
      this._tagsPenalty = translationMemory._tagsPenalty;
      this._entries = translationMemory._entries;
      this._passedWithProject = translationMemory._passedWithProject;
      this._matchesProject = translationMemory._matchesProject;
      this.ProjectDefault = translationMemory.ProjectDefault;
      this.StrictLanguageMatch = translationMemory.StrictLanguageMatch;
    }

    /// <summary>
    /// Every cast is an unboxing, so TMID and TMTYPE must hold long values and the priority and
    /// penalty columns int values; a DBNull or any other numeric type throws InvalidCastException.
    /// InProject is set before the reads, so a throw partway leaves it true with only some fields
    /// updated. Entries and the other flags are not touched.
    /// </summary>
    public void LoadProjectAttachedDataRow(DataRow dr)
    {
      this._inProject = true;
      this.Id = (long) dr["TMID"];
      this.Name = dr["TMNAME"].ToString();
      this.Priority = (int) dr["PRIORITY"];
      this.DomainPenalty = (int) dr["PENDOMAIN"];
      this.ReferencePenalty = (int) dr["PENREF"];
      this.TagsPenalty = (int) dr["PENTAGS"];
      this.MultiplePenalty = (int) dr["PENMUL"];
      // Type codes that match no known role become Undefined rather than raising an error.
      switch ((long) dr["TMTYPE"])
      {
        case Constants.TMRole_Standard:
          this.Role = TranslationMemoryRoles.Standard;
          break;
        case Constants.TMRole_FastProject:
          this.Role = TranslationMemoryRoles.FastProject;
          break;
        case Constants.TMRole_FastProjectCollector:
          this.Role = TranslationMemoryRoles.FastProjectCollector;
          break;
        default:
          this.Role = TranslationMemoryRoles.Undefined;
          break;
      }
    }
  }
}
