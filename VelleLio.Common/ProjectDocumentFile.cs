using System;

namespace VelleLio.Common
{
  /// <summary>
  /// Per-file record of a document in a project, with processing status codes, the filter used to
  /// parse it, and word and character counts. Marked serializable so instances can be copied or
  /// stored as a whole.
  /// </summary>
  [Serializable]
  public class ProjectDocumentFile : ProjectFile
  {
    /// <summary>
    /// Exclusion status.
    /// </summary>
    public bool Excluded { get; set; }

    /// <summary>
    /// Status of pre-processing.
    /// </summary>
    public long PreprocessingStatus { get; set; }

    /// <summary>
    /// Status of pseudo processing.
    /// </summary>
    public long RewritingStatus { get; set; }

    /// <summary>
    /// Status of translation processing.
    /// </summary>
    public long TranslationStatus { get; set; }

    /// <summary>
    /// Filter information.
    /// </summary>
    public ProjectFileFilter Filter { get; set; }

    /// <summary>
    /// Error code if any.
    /// </summary>
    public long ErrorCode { get; set; }

    /// <summary>
    /// Max length of segment in characters.
    /// </summary>
    public int? SegmentMaxLength { get; set; }

    /// <summary>
    /// Nuber of words for translation (considering repetitions approximation (rep = 0.2 word)).
    /// </summary>
    public long Words { get; set; }

    /// <summary>
    /// Number of character in source document.
    /// </summary>
    public long Characters { get; set; }

    /// <summary>
    /// Xml file with document reference.
    /// </summary>
    public string ProcessingXml { get; set; }

    /// <summary>
    /// Xml file with document properties.
    /// </summary>
    public string PropertiesXml { get; set; }
    
  }
}
