/*
 * Holds one document filter's settings and converts them to and from a small XML form.
 * SerializeToXml writes a filter element with the id, the template, the segmentation type, a
 * settings element and the extensions. LoadFromXml reads that form back, or passes older documents
 * that begin with "<processing" to RestoreLegacyFilter. The filter id decides which settings are
 * stored: the two MS Word ids use the hidden, comments and wordart flags, and the XML, ASPX, HTML,
 * XmlHtml and Resx ids use the encoding fields. Every other id gets an empty settings element.
 * Static helpers list one default instance per filter and map file extensions to filter ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace VelleLio.Common
{
  // Describes the details of a file filter.
  // 
  // Filter has filter identifier. 
  // Filter identifier defines how constructor of a file restore the structure for the analysis.
  // There are pre-defined filter that are selected automatically based on a source document extension.
  // Document filter is described with a xml attribute within filter element.
  // Template defines from which project template filter was copied
  [Serializable]
  public class ProjectFileFilter
  {
    /// <summary>
    /// Both constructors overwrite this initial zero.
    /// </summary>
    long _filterId = 0;
    bool _segmentationParagraph = false;
    string _extensions = "";

    bool _msWordExtractHiddenText = false;
    bool _msWordExtractComments = false;
    bool _msWordExtractWordArt = false;

    /// <summary>
    /// The encoding fields are written and read only for the XML-family ids; other filters keep
    /// these defaults.
    /// </summary>
    string _xmlInputEncoding = "UTF-8";
    string _xmlOutputEncoding = "UTF-8";
    /// <summary>
    /// Null is written as an empty decenc attribute, and reading that back stores an empty string
    /// rather than null.
    /// </summary>
    string _xmlEncodingDeclaration = null;
    bool _xmlUseEncodingDeclaration = true;

    /// <summary>
    /// Null is written as an empty template attribute, which LoadFromXml cannot parse and so turns
    /// back into null.
    /// </summary>
    long? _templateId = null;

    /// <summary>
    /// Unique Identifier of a filter.
    /// </summary>
    public long FilterId
    {
      get { return _filterId; }
      set { _filterId = value; }
    }

    /// <summary>
    /// Use paragraph segmentation.
    /// </summary>
    public bool SegmentationParagraph
    {
      get { return _segmentationParagraph; }
      set { _segmentationParagraph = value; }
    }

    /// <summary>
    /// List of file extensions for the filter accoring to FilterId.
    /// </summary>
    public string Extensions
    {
      get { return _extensions; }
      set { _extensions = value; }
    }

    /// <summary>
    /// Linked template.
    /// </summary>
    public long? TemplateId
    {
      get { return _templateId; }
      set { _templateId = value; }
    }

    /// <summary>
    /// Extract hidden text.
    /// </summary>
    public bool MSWordExtractHiddenText
    {
      get { return _msWordExtractHiddenText; }
      set { _msWordExtractHiddenText = value; }
    }

    /// <summary>
    /// Extract text in comments.
    /// </summary>
    public bool MSWordExtractComments
    {
      get { return _msWordExtractComments; }
      set { _msWordExtractComments = value; }
    }

    /// <summary>
    /// Extract text from word art.
    /// </summary>
    public bool MSWordExtractWordArt
    {
      get { return _msWordExtractWordArt; }
      set { _msWordExtractWordArt = value; }
    }

    public string XMLInputEncoding
    {
      get { return _xmlInputEncoding; }
      set { _xmlInputEncoding = value; }
    }

    public string XMLOutputEncoding
    {
      get { return _xmlOutputEncoding; }
      set { _xmlOutputEncoding = value; }
    }

    public string XMLEncodingDeclaration
    {
      get { return _xmlEncodingDeclaration; }
      set { _xmlEncodingDeclaration = value; }
    }

    public bool UseEncodingDeclaration
    {
      get { return _xmlUseEncodingDeclaration; }
      set { _xmlUseEncodingDeclaration = value; }
    }

    /// <summary>
    /// Empty initializer.
    /// </summary>
    public ProjectFileFilter()
    {
      // The other fields keep their initializer defaults, such as UTF-8 for both XML encodings and
      // no template.
      FilterId = Constants.DocFilter_None;
    }

    /// <summary>
    /// Pseudo initializer.
    /// </summary>
    /// <param name="filterId"></param>
    public ProjectFileFilter(long filterId)
    {
      FilterId = filterId;
    }

    public ProjectFileFilter Copy()
    {
      // Every field is a value type, a nullable long or a string, so the shallow clone shares
      // nothing that can be changed in place.
      return (ProjectFileFilter)MemberwiseClone();
    }

    public string SerializeToXml()
    {
      XElement settings = null;
      // The id chooses which settings attributes are written, and LoadFromXml uses the same
      // grouping to read them back.
      switch (_filterId)
      {
        case Constants.DocFilter_MSWord: 
        case Constants.DocFilter_MSWord2003: 
          settings = MSWordSettings();
          break;
        case Constants.DocFilter_XML: 
        case Constants.DocFilter_ASPX: 
        case Constants.DocFilter_HTML: 
        case Constants.DocFilter_XmlHtml:
        case Constants.DocFilter_Resx:
          settings = XmlSettings();
          break;
        default:
          settings = new XElement("settings");
          break;
      }

      // Create a document
      var document = new XDocument(
        new XElement("filter",
            new XAttribute("id", _filterId),
            new XAttribute("template", _templateId == null ? "" : _templateId.ToString()),
            new XElement("seg", new XAttribute("type", _segmentationParagraph ? "par" : "sen")),
            settings,
            new XElement("extensions", _extensions)
        )
      );

      // XDocument.ToString leaves out any XML declaration, so the text begins with "<filter" and
      // never takes the legacy path in LoadFromXml.
      return document.ToString();
    }

    // Load filter from serialized xml
    public void LoadFromXml(string xml)
    {
      // Documents starting with "<processing", the legacy form FileProcessingOptions writes, are
      // handed to RestoreLegacyFilter. Everything else is parsed as a filter element.
      if (xml.StartsWith("<processing")) // Legacy XML
      {
        RestoreLegacyFilter(xml);
      }
      else
      {
        // XDocument.Parse throws on malformed XML, and nothing here catches it.
        XDocument document = XDocument.Parse(xml);

        var filterElement = document.XPathSelectElement("/filter[@id]");
        // If the root filter element has no id attribute, the method returns and every field stays
        // as it was.
        if (filterElement == null) return;

        long value = -1;
        // An id that is not a whole number also stops loading before any field changes. The same
        // variable is then reused for the template.
        if (!long.TryParse(filterElement.Attribute("id").Value, out value)) return;
        _filterId = value;

        // A missing or non-numeric template clears TemplateId.
        if (filterElement.Attribute("template") == null) _templateId = null;
        else if (!long.TryParse(filterElement.Attribute("template").Value, out value)) _templateId = null;
        else _templateId = value;

        var segElement = document.XPathSelectElement("/filter/seg[@type]");
        // Any type other than "par" selects sentence segmentation, which matches the "sen" that
        // SerializeToXml writes.
        if (segElement != null) _segmentationParagraph = segElement.Attribute("type").Value == "par";

        var settingsElement = document.XPathSelectElement("/filter/settings");
        if (settingsElement != null)
        {
          // Settings are applied only for the ids whose settings SerializeToXml writes; for text
          // and other ids the element is ignored.
          switch (_filterId)
          {
            case Constants.DocFilter_MSWord:
            case Constants.DocFilter_MSWord2003:
              RestoreMSWordSettings(settingsElement);
              break;
            case Constants.DocFilter_XML:
            case Constants.DocFilter_ASPX:
            case Constants.DocFilter_HTML:
            case Constants.DocFilter_XmlHtml:
            case Constants.DocFilter_Resx:
              RestoreXmlSettings(settingsElement);
              break;
            case Constants.DocFilter_Txt:
            default:
              break;
          }
        }

        var extElement = document.XPathSelectElement("/filter/extensions");
        // A missing extensions element keeps the previous value instead of clearing it.
        if (extElement != null) _extensions = extElement.Value;
      }
    }

    XElement MSWordSettings()
    {
      // Flags are written as "yes" or "no", and RestoreMSWordSettings treats anything other than
      // "yes" as false.
      var settings = new XElement("settings",
        new XAttribute("hidden", _msWordExtractHiddenText ? "yes" : "no"),
        new XAttribute("comments", _msWordExtractComments ? "yes" : "no"),
        new XAttribute("wordart", _msWordExtractWordArt ? "yes" : "no"));

      return settings;
    }

    XElement XmlSettings()
    {
      var settings = new XElement("settings",
        new XAttribute("inenc", _xmlInputEncoding),
        new XAttribute("outenc", _xmlOutputEncoding),
        new XAttribute("decenc", (_xmlEncodingDeclaration == null ? "" : _xmlEncodingDeclaration)),
        new XAttribute("usedeclaration", _xmlUseEncodingDeclaration ? "yes" : "no"));

      return settings;
    }

    void RestoreMSWordSettings(XElement settings)
    {
      // Each attribute is optional, and a missing one leaves the current value in place.
      if (settings.Attribute("hidden") != null) _msWordExtractHiddenText = settings.Attribute("hidden").Value == "yes";
      if (settings.Attribute("comments") != null) _msWordExtractComments = settings.Attribute("comments").Value == "yes";
      if (settings.Attribute("wordart") != null) _msWordExtractWordArt = settings.Attribute("wordart").Value == "yes";
    }

    void RestoreXmlSettings(XElement settings)
    {
      // Encoding names are stored exactly as read, without checking them.
      if (settings.Attribute("inenc") != null) _xmlInputEncoding = settings.Attribute("inenc").Value;
      if (settings.Attribute("outenc") != null) _xmlOutputEncoding = settings.Attribute("outenc").Value;
      if (settings.Attribute("decenc") != null) _xmlEncodingDeclaration = settings.Attribute("decenc").Value;
      if (settings.Attribute("usedeclaration") != null) _xmlUseEncodingDeclaration = settings.Attribute("usedeclaration").Value == "yes" ;
    }

    #region Backward compatible
    void RestoreLegacyFilter(string xml)
    {
      // Resetting the id first means a legacy document without a recognized child ends as
      // DocFilter_None.
      _filterId = Constants.DocFilter_None;

      XDocument document = XDocument.Parse(xml);

      // //seg matches a seg element at any depth, unlike /filter/seg in the current form.
      var segElement = document.XPathSelectElement("//seg[@type]");
      if (segElement != null) _segmentationParagraph = segElement.Attribute("type").Value == "par";

      // Only the first child element of the root processing element is examined, and its local
      // name picks the filter.
      var processingElement = document.XPathSelectElement("/processing/*[1]");

      if (processingElement != null)
      {
        // A legacy msword element maps to MSWord, never to MSWord2003. Legacy documents set no
        // template, extensions or other settings, so those fields keep their current values.
        switch (processingElement.Name.LocalName)
        {
          case "msword":
            _filterId = Constants.DocFilter_MSWord;
            return;
          case "msexcel":
            _filterId = Constants.DocFilter_MSExcel;
            return;
          case "msppt":
            _filterId = Constants.DocFilter_MSPowerPoint;
            return;
          case "xmlfilter":
            _filterId = Constants.DocFilter_XML;
            return;
          case "visiofilter":
            _filterId = Constants.DocFilter_MSVisio;
            return;
          case "aspxfilter":
            _filterId = Constants.DocFilter_ASPX;
            return;
          case "htmlfilter":
            _filterId = Constants.DocFilter_HTML;
            return;
          case "idmlfilter":
            _filterId = Constants.DocFilter_IDML;
            return;
          case "odtfilter":
            _filterId = Constants.DocFilter_ODT;
            return;
          case "miffilter":
            _filterId = Constants.DocFilter_MIF;
            return;
          case "resxfilter":
            _filterId = Constants.DocFilter_Resx;
            return;
          case "textfilter":
            _filterId = Constants.DocFilter_Txt;
            return;
        }

        // Element names not listed above end as DocFilter_None.
        _filterId = Constants.DocFilter_None;
      }
    }
    #endregion

    // Returns all filter of the project.
    public static ProjectFileFilter[] AllFilters()
    {
      // Each call builds new instances with default settings, so changing one does not affect
      // later calls.
      var list = new List<ProjectFileFilter>()
      {
        new ProjectFileFilter(Constants.DocFilter_ASPX), // Asp.Net
        new ProjectFileFilter(Constants.DocFilter_HTML), // HTML
        new ProjectFileFilter(Constants.DocFilter_IDML), // InDesign
        new ProjectFileFilter(Constants.DocFilter_MIF), // MIF
        new ProjectFileFilter(Constants.DocFilter_MSExcel), // MS Excel
        new ProjectFileFilter(Constants.DocFilter_MSPowerPoint), // MS Power Point
        new ProjectFileFilter(Constants.DocFilter_MSVisio), // MS Visio
        new ProjectFileFilter(Constants.DocFilter_MSWord), // MS Word Open XML
        new ProjectFileFilter(Constants.DocFilter_MSWord2003), // MS Word Legacy .doc
        new ProjectFileFilter(Constants.DocFilter_ODT), // OpenOffice,
        new ProjectFileFilter(Constants.DocFilter_XML), // XML
        new ProjectFileFilter(Constants.DocFilter_Txt), // Plain text
        new ProjectFileFilter(Constants.DocFilter_XliffHtml), // XLF
        new ProjectFileFilter(Constants.DocFilter_XmlHtml),
        new ProjectFileFilter(Constants.DocFilter_Resx), // RESX
        new ProjectFileFilter(Constants.DocFilter_IosStrings), // STRINGS
        new ProjectFileFilter(Constants.DocFilter_Json), // JSON
        new ProjectFileFilter(Constants.DocFilter_Xliff) // XLIFF
      };

      return list.ToArray();
    }

    // Returns a filter id for provided filter extension
    public static long MapExtesionToFilter(string ext)
    {
      // Only one leading dot is removed, and ToLower makes matching case-insensitive, so ".DOCX"
      // and "docx" both give MSWord. A null ext throws before the switch.
      if (ext.StartsWith(".")) ext = ext.Substring(1);

      var special = ext.ToLower();
      switch (special)
      {
        case "doc": return Constants.DocFilter_MSWord2003;
        case "docx": return Constants.DocFilter_MSWord;
        case "xml": return Constants.DocFilter_XML;
        case "xlsx": return Constants.DocFilter_MSExcel;
        case "pptx": return Constants.DocFilter_MSPowerPoint;
        case "mif": return Constants.DocFilter_MIF;
        case "idml": return Constants.DocFilter_IDML;
        case "vdx": return Constants.DocFilter_MSVisio;
        case "aspx": return Constants.DocFilter_ASPX;
        case "htm":
        case "xhtml":
        case "html": return Constants.DocFilter_HTML;
        case "odt": return Constants.DocFilter_ODT;
        case "txt": return Constants.DocFilter_Txt;
        // xliff and xlf map to different filter ids.
        case "xliff": return Constants.DocFilter_Xliff;
        case "xlf": return Constants.DocFilter_XliffHtml;
        case "resx": return Constants.DocFilter_Resx;
        case "json": return Constants.DocFilter_Json;
        case "strings": return Constants.DocFilter_IosStrings;
        default: return Constants.DocFilter_None;
      }
    }

    // Returns extensions supported by existing filters
    public static string[] SupportedExtensions()
    {
      // These 19 entries are exactly the extensions MapExtesionToFilter recognizes, so a case
      // added to one place needs adding to the other.
      return new string[] {"doc",     "docx",    "xml",
                           "xlsx",    "pptx",    "mif",
                           "idml",    "vdx",     "aspx",
                           "htm",     "xhtml",   "html",
                           "odt",     "txt",     "xliff",
                           "xlf",     "resx",    "json",
                           "strings"};
    }
  }
}
