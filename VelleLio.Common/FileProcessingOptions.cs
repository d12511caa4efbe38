/*
 * Keeps the settings for each document filter (Word, Excel, PowerPoint, XML, Visio, ASPX, HTML,
 * IDML, ODT, MIF and plain text) and which one is selected, and turns them into a processing XML
 * document and back. SerializeToXml writes one child element per filter and marks the selected one
 * with active=yes. LoadXml reads the same elements and overwrites only the fields whose elements
 * or attributes are present. ToString gives a short label for the selected filter, and
 * SuggestFilter maps a file extension to a filter id. The XML, ASPX and HTML elements share one
 * pair of encoding fields, and HTML reuses XmlSegParagraph.
 */
using System;
using System.Xml;

namespace VelleLio.Common
{
  [Serializable]
  public class FileProcessingOptions
  {
    /// <summary>
    /// Filter ids held by ActiveFilter and returned by SuggestFilter. Unknown means no filter is
    /// chosen, and LoadXml also sets it when reading fails.
    /// </summary>
    public const int Unknown = -1;
    public const int MSWordFilter = 0;
    public const int HTMLFilter = 1;
    public const int PlainTextFilter = 2;
    public const int MifFilter = 3;
    public const int XMLFilter = 4;
    public const int ASPXFilter = 5;
    public const int MSExcelFilter = 6;
    public const int MSPowerPointFilter = 7;
    public const int MSVisioFilter = 8;
    public const int IDMLFilter = 9;
    public const int ODTFilter = 10;
    
    /// <summary>
    /// Values for MifLangOpt.
    /// </summary>
    public const int MifLangOpt_None = 0;
    public const int MifLangOpt_ProjTrgLang = 1;
    public const int MifLangOpt_Leave = 2;

    /// <summary>
    /// Values for MifCond.
    /// </summary>
    public const int MifCond_VisibleText = 0;
    public const int MifCond_AllText = 1;
    public const int MifCond_Custom = 2;

    /// <summary>
    /// Starts as Unknown, so serializing a fresh object with activeOnly true produces a processing
    /// element with no children.
    /// </summary>
    public int ActiveFilter = Unknown;
    public bool WordExtrHiddenText = false;
    public bool WordExtrComments = false;
    public bool WordExtrWordArt = false;
    public bool WordSegParagraph = false;
    public bool ExcelSegParagraph = false;
    public bool PowerPointSegParagraph = false;
    /// <summary>
    /// Visio is the only filter whose paragraph segmentation defaults to on.
    /// </summary>
    public bool MSVisioSegParagraph = true;
    public bool IDMLSegParagraph = false;
    public bool ODTSegParagraph = false;
    
    public string MifVersion = "";
    public bool MifAllowLangTarget = false;
    public bool MifRemoveHyphenWords = false;
    public bool MifRemoveNoHyphenAreas = false;
    public bool MifSegParagraph = false;
    public int MifLangOpt = MifLangOpt_None;
    public bool MifMarkersDefault = true;
    public int MifCond = MifCond_VisibleText;
    
    /// <summary>
    /// The XML, ASPX and HTML elements all write these two encodings. On load, whichever of those
    /// elements is read last sets them.
    /// </summary>
    public string XMLInputEncoding = "UTF-8";
    public string XMLOutputEncoding = "UTF-8";
    /// <summary>
    /// Null means no declaration is set. ToString treats null differently from an empty string.
    /// </summary>
    public string XMLEncodingDeclaration = null;
    public bool XMLUseEncodingDeclaration = true;

    /// <summary>
    /// Used by both the XML and the HTML filter, for writing and for loading.
    /// </summary>
    public bool XmlSegParagraph = false;

    public FileProcessingOptions()
    {
    }

    /// <summary>
    /// Field defaults apply first. LoadXml then overwrites whatever the XML supplies, and
    /// unreadable XML leaves ActiveFilter at Unknown.
    /// </summary>
    public FileProcessingOptions(string initialXml)
    {
      LoadXml(initialXml);
    }

    public string SerializeToXml()
    {
      // Writes only the selected filter's element.
      return SerializeToXml(true);
    }

    /// <summary>
    /// With activeOnly false, every filter element is written in a fixed order, and only the
    /// selected one gets active=yes. With activeOnly true, only the selected element appears, or
    /// none when ActiveFilter is Unknown or outside 0 to 10. Segmentation is written as a seg child
    /// whose type is par or sen.
    /// </summary>
    public string SerializeToXml(bool activeOnly)
    {
      XmlDocument xml = new XmlDocument();

      XmlElement Element = xml.CreateElement("processing");
      xml.AppendChild(Element);

      XmlElement ElementBase;
      XmlAttribute AttrParagraph;

      if (ActiveFilter == MSWordFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("msword");
        if (ActiveFilter == MSWordFilter)
        {
          // Here active is the element's first attribute, which is why index 0 reaches it.
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes[0].Value = "yes";
        }
        if (WordExtrHiddenText)
          ElementBase.AppendChild(xml.CreateElement("hidden"));
        if (WordExtrComments)
          ElementBase.AppendChild(xml.CreateElement("comments"));
        if (WordExtrWordArt)
          ElementBase.AppendChild(xml.CreateElement("wordart"));
        // Seg is appended after the optional extraction flags, so LastChild below is this seg
        // element.
        ElementBase.AppendChild(xml.CreateElement("seg"));
        AttrParagraph = xml.CreateAttribute("type");
        if (WordSegParagraph)
          AttrParagraph.Value = "par";
        else
          AttrParagraph.Value = "sen";
        ElementBase.LastChild.Attributes.Append(AttrParagraph);
        Element.AppendChild(ElementBase);
      }

      if (ActiveFilter == MSExcelFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("msexcel");
        if (ActiveFilter == MSExcelFilter)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes[0].Value = "yes";
        }
        ElementBase.AppendChild(xml.CreateElement("seg"));
        AttrParagraph = xml.CreateAttribute("type");
        if (ExcelSegParagraph)
          AttrParagraph.Value = "par";
        else
          AttrParagraph.Value = "sen";
        ElementBase.LastChild.Attributes.Append(AttrParagraph);
        Element.AppendChild(ElementBase);
      }

      if (ActiveFilter == MSPowerPointFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("msppt");
        if (ActiveFilter == MSPowerPointFilter)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes[0].Value = "yes";
        }
        ElementBase.AppendChild(xml.CreateElement("seg"));
        AttrParagraph = xml.CreateAttribute("type");
        if (PowerPointSegParagraph)
          AttrParagraph.Value = "par";
        else
          AttrParagraph.Value = "sen";
        ElementBase.LastChild.Attributes.Append(AttrParagraph);
        Element.AppendChild(ElementBase);
      }
      
      if (ActiveFilter == XMLFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("xmlfilter");
        if (ActiveFilter == XMLFilter)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes["active"].Value = "yes";
        }
        // The encodings are written for this element even when it is not the active one.
        ElementBase.Attributes.Append(xml.CreateAttribute("inenc"));
        ElementBase.Attributes["inenc"].Value = XMLInputEncoding;
        ElementBase.Attributes.Append(xml.CreateAttribute("outenc"));
        ElementBase.Attributes["outenc"].Value = XMLOutputEncoding;
        // A null declaration writes no attribute, so loading keeps it null.
        if (XMLEncodingDeclaration != null)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("decenc"));
          ElementBase.Attributes["decenc"].Value = XMLEncodingDeclaration;
        }
        ElementBase.Attributes.Append(xml.CreateAttribute("usedeclaration"));
        if (XMLUseEncodingDeclaration)
          ElementBase.Attributes["usedeclaration"].Value = "yes";
        else
          ElementBase.Attributes["usedeclaration"].Value = "no";
        // Appending before the children are added still works: the same element object is in the
        // tree, so later children appear in the output.
        Element.AppendChild(ElementBase);
        ElementBase.AppendChild(xml.CreateElement("seg"));
        AttrParagraph = xml.CreateAttribute("type");
        if (XmlSegParagraph)
          AttrParagraph.Value = "par";
        else
          AttrParagraph.Value = "sen";
        ElementBase.LastChild.Attributes.Append(AttrParagraph);
      }
      
      if (ActiveFilter == MSVisioFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("visiofilter");
        if (ActiveFilter == MSVisioFilter)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes["active"].Value = "yes";
        }
        Element.AppendChild(ElementBase);
        ElementBase.AppendChild(xml.CreateElement("seg"));
        AttrParagraph = xml.CreateAttribute("type");
        if (MSVisioSegParagraph)
          AttrParagraph.Value = "par";
        else
          AttrParagraph.Value = "sen";
        ElementBase.LastChild.Attributes.Append(AttrParagraph);        
      }
      
      // ASPX writes encodings but no seg element, so no segmentation choice is stored for it.
      if (ActiveFilter == ASPXFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("aspxfilter");
        if (ActiveFilter == ASPXFilter)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes["active"].Value = "yes";
        }
        ElementBase.Attributes.Append(xml.CreateAttribute("inenc"));
        ElementBase.Attributes["inenc"].Value = XMLInputEncoding;
        ElementBase.Attributes.Append(xml.CreateAttribute("outenc"));
        ElementBase.Attributes["outenc"].Value = XMLOutputEncoding;
        Element.AppendChild(ElementBase);
      }

      if (ActiveFilter == HTMLFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("htmlfilter");
        if (ActiveFilter == HTMLFilter)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes["active"].Value = "yes";
        }
        ElementBase.Attributes.Append(xml.CreateAttribute("inenc"));
        ElementBase.Attributes["inenc"].Value = XMLInputEncoding;
        ElementBase.Attributes.Append(xml.CreateAttribute("outenc"));
        ElementBase.Attributes["outenc"].Value = XMLOutputEncoding;
        Element.AppendChild(ElementBase);
        ElementBase.AppendChild(xml.CreateElement("seg"));
        AttrParagraph = xml.CreateAttribute("type");
        // HTML writes XmlSegParagraph, the same field the xmlfilter element writes.
        if (XmlSegParagraph)
          AttrParagraph.Value = "par";
        else
          AttrParagraph.Value = "sen";
        ElementBase.LastChild.Attributes.Append(AttrParagraph);
      }

      if (ActiveFilter == IDMLFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("idmlfilter");
        if (ActiveFilter == IDMLFilter)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes["active"].Value = "yes";
        }
        Element.AppendChild(ElementBase);
        ElementBase.AppendChild(xml.CreateElement("seg"));
        AttrParagraph = xml.CreateAttribute("type");
        if (IDMLSegParagraph)
          AttrParagraph.Value = "par";
        else
          AttrParagraph.Value = "sen";
        ElementBase.LastChild.Attributes.Append(AttrParagraph);
      }

      if (ActiveFilter == ODTFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("odtfilter");
        if (ActiveFilter == ODTFilter)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes["active"].Value = "yes";
        }
        Element.AppendChild(ElementBase);
        ElementBase.AppendChild(xml.CreateElement("seg"));
        AttrParagraph = xml.CreateAttribute("type");
        if (ODTSegParagraph)
          AttrParagraph.Value = "par";
        else
          AttrParagraph.Value = "sen";
        ElementBase.LastChild.Attributes.Append(AttrParagraph);
      }

      // MIF writes only its active flag and segmentation choice.
      if (ActiveFilter == MifFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("miffilter");
        if (ActiveFilter == MifFilter)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes["active"].Value = "yes";
        }
        Element.AppendChild(ElementBase);
        ElementBase.AppendChild(xml.CreateElement("seg"));
        AttrParagraph = xml.CreateAttribute("type");
        if (MifSegParagraph)
          AttrParagraph.Value = "par";
        else
          AttrParagraph.Value = "sen";
        ElementBase.LastChild.Attributes.Append(AttrParagraph);
      }

      // Plain text has no settings; its element only carries the selection.
      if (ActiveFilter == PlainTextFilter || !activeOnly)
      {
        ElementBase = xml.CreateElement("textfilter");
        if (ActiveFilter == PlainTextFilter)
        {
          ElementBase.Attributes.Append(xml.CreateAttribute("active"));
          ElementBase.Attributes["active"].Value = "yes";
        }
        Element.AppendChild(ElementBase);
      }

      // Example: ActiveFilter = MSExcelFilter, ExcelSegParagraph false and activeOnly true give
      // <processing><msexcel active="yes"><seg type="sen" /></msexcel></processing>.
      return xml.OuterXml;
    }

    /// <summary>
    /// Reads each known child of the processing root in turn. A missing element leaves its fields
    /// as they were, so a partial document merges into the current values. ActiveFilter changes
    /// only where an element has active=yes, so a document with none keeps the previous selection.
    /// </summary>
    public void LoadXml(string xml)
    {
      try
      {
        XmlDocument doc = new XmlDocument();
        // With a null resolver, no external entities or DTDs are fetched while parsing.
        doc.XmlResolver = null;
        doc.LoadXml(xml);

        XmlElement Element, SegElement;

        // MS Word
        if (doc.SelectSingleNode("/processing/msword") != null)
        {
          Element = (XmlElement)doc.SelectSingleNode("/processing/msword");
          // When several elements are marked active, the last one read wins; the order is Word,
          // Excel, PowerPoint, XML, Visio, ASPX, HTML, IDML, ODT, MIF, plain text.
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = MSWordFilter;

          // When the msword element is present, each extraction flag is set by the presence of its
          // empty child element and cleared by its absence.
          if (Element.SelectSingleNode("./hidden") != null)
            WordExtrHiddenText = true;
          else
            WordExtrHiddenText = false;
          if (Element.SelectSingleNode("./comments") != null)
            WordExtrComments = true;
          else
            WordExtrComments = false;
          if (Element.SelectSingleNode("./wordart") != null)
            WordExtrWordArt = true;
          else
            WordExtrWordArt = false;

          // A seg element without a type attribute leaves the setting unchanged. Any type other
          // than par means sentence segmentation.
          if (Element.SelectSingleNode("./seg") != null)
          {
            SegElement = (XmlElement)Element.SelectSingleNode("./seg");
            if (SegElement.HasAttribute("type"))
            {
              if (SegElement.Attributes["type"].Value == "par")
                WordSegParagraph = true;
              else
                WordSegParagraph = false;
            }
          }
        }

        // MS Excel
        if (doc.SelectSingleNode("/processing/msexcel") != null)
        {
          Element = (XmlElement)doc.SelectSingleNode("/processing/msexcel");
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = MSExcelFilter;
          if (Element.SelectSingleNode("./seg") != null)
          {
            SegElement = (XmlElement)Element.SelectSingleNode("./seg");
            if (SegElement.HasAttribute("type"))
            {
              if (SegElement.Attributes["type"].Value == "par")
                ExcelSegParagraph = true;
              else
                ExcelSegParagraph = false;
            }
          }
        }

        // MS PowerPoint
        if (doc.SelectSingleNode("/processing/msppt") != null)
        {
          Element = (XmlElement)doc.SelectSingleNode("/processing/msppt");
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = MSPowerPointFilter;
          if (Element.SelectSingleNode("./seg") != null)
          {
            SegElement = (XmlElement)Element.SelectSingleNode("./seg");
            if (SegElement.HasAttribute("type"))
            {
              if (SegElement.Attributes["type"].Value == "par")
                PowerPointSegParagraph = true;
              else
                PowerPointSegParagraph = false;
            }
          }
        }
        
        // XML
        if (doc.SelectSingleNode("/processing/xmlfilter") != null)
        {
          Element = (XmlElement)doc.SelectSingleNode("/processing/xmlfilter");
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = XMLFilter;
          // Each encoding attribute overwrites the shared field only when it is present. A later
          // aspxfilter or htmlfilter element can overwrite it again.
          if (Element.HasAttribute("inenc"))
            XMLInputEncoding = Element.Attributes["inenc"].Value;
          if (Element.HasAttribute("outenc"))
            XMLOutputEncoding = Element.Attributes["outenc"].Value;
          if (Element.HasAttribute("decenc"))
            XMLEncodingDeclaration = Element.Attributes["decenc"].Value;
          // A missing usedeclaration attribute counts as yes. Only a present value other than yes
          // turns the declaration off.
          if (Element.HasAttribute("usedeclaration") && Element.Attributes["usedeclaration"].Value != "yes")
            XMLUseEncodingDeclaration = false;
          else
            XMLUseEncodingDeclaration = true;
          if (Element.SelectSingleNode("./seg") != null)
          {
            SegElement = (XmlElement)Element.SelectSingleNode("./seg");
            if (SegElement.HasAttribute("type"))
            {
              if (SegElement.Attributes["type"].Value == "par")
                XmlSegParagraph = true;
              else
                XmlSegParagraph = false;
            }
          }
        }

        // MS Visio
        if (doc.SelectSingleNode("/processing/visiofilter") != null)
        {
          Element = (XmlElement)doc.SelectSingleNode("/processing/visiofilter");
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = MSVisioFilter;
          if (Element.SelectSingleNode("./seg") != null)
          {
            SegElement = (XmlElement)Element.SelectSingleNode("./seg");
            if (SegElement.HasAttribute("type"))
            {
              if (SegElement.Attributes["type"].Value == "par")
                MSVisioSegParagraph = true;
              else
                MSVisioSegParagraph = false;
            }
          }
        }

        // ASPX
        if (doc.SelectSingleNode("/processing/aspxfilter") != null)
        {
          Element = (XmlElement)doc.SelectSingleNode("/processing/aspxfilter");
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = ASPXFilter;
          // These overwrite encodings already read from xmlfilter.
          if (Element.HasAttribute("inenc"))
            XMLInputEncoding = Element.Attributes["inenc"].Value;
          if (Element.HasAttribute("outenc"))
            XMLOutputEncoding = Element.Attributes["outenc"].Value;
        }

        // HTML
        if (doc.SelectSingleNode("/processing/htmlfilter") != null)
        {
          Element = (XmlElement)doc.SelectSingleNode("/processing/htmlfilter");
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = HTMLFilter;
          if (Element.HasAttribute("inenc"))
            XMLInputEncoding = Element.Attributes["inenc"].Value;
          if (Element.HasAttribute("outenc"))
            XMLOutputEncoding = Element.Attributes["outenc"].Value;

          // htmlfilter is read after xmlfilter, so its seg type replaces the XmlSegParagraph value
          // just loaded.
          if (Element.SelectSingleNode("./seg") != null)
          {
            SegElement = (XmlElement)Element.SelectSingleNode("./seg");
            if (SegElement.HasAttribute("type"))
            {
              if (SegElement.Attributes["type"].Value == "par")
                XmlSegParagraph = true;
              else
                XmlSegParagraph = false;
            }
          }
        }

        // IDML
        if (doc.SelectSingleNode("/processing/idmlfilter") != null)
        {
          Element = (XmlElement)doc.SelectSingleNode("/processing/idmlfilter");
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = IDMLFilter;
          if (Element.SelectSingleNode("./seg") != null)
          {
            SegElement = (XmlElement)Element.SelectSingleNode("./seg");
            if (SegElement.HasAttribute("type"))
            {
              if (SegElement.Attributes["type"].Value == "par")
                IDMLSegParagraph = true;
              else
                IDMLSegParagraph = false;
            }
          }
        }

        // ODT
        if (doc.SelectSingleNode("/processing/odtfilter") != null)
        {
          Element = (XmlElement)doc.SelectSingleNode("/processing/odtfilter");
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = ODTFilter;
          if (Element.SelectSingleNode("./seg") != null)
          {
            SegElement = (XmlElement)Element.SelectSingleNode("./seg");
            if (SegElement.HasAttribute("type"))
            {
              if (SegElement.Attributes["type"].Value == "par")
                ODTSegParagraph = true;
              else
                ODTSegParagraph = false;
            }
          }
        }

        // MIF (FrameMaker)
        if (doc.SelectSingleNode("/processing/miffilter") != null)
        {
          Element = (XmlElement)doc.SelectSingleNode("/processing/miffilter");
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = MifFilter;
          if (Element.SelectSingleNode("./seg") != null)
          {
            SegElement = (XmlElement)Element.SelectSingleNode("./seg");
            if (SegElement.HasAttribute("type"))
            {
              if (SegElement.Attributes["type"].Value == "par")
                MifSegParagraph = true;
              else
                MifSegParagraph = false;
            }
          }
        }

        // Plain text
        if (doc.SelectSingleNode("/processing/textfilter") != null)
        {
          // Plain text carries only the active flag.
          Element = (XmlElement)doc.SelectSingleNode("/processing/textfilter");
          if ((Element.HasAttribute("active"))
              && (Element.Attributes["active"].Value == "yes"))
            ActiveFilter = PlainTextFilter;
        }
      }
      catch
      {
        // Only the selection is reset. Fields read before the failure keep their new values.
        ActiveFilter = FileProcessingOptions.Unknown;
      }
    }

    /// <summary>
    /// Builds a label for the selected filter only, since each branch replaces S. A value that
    /// matches no branch (neither -1 nor 0 to 10) gives an empty string.
    /// </summary>
    public override string ToString()
    {
      string S = "";

      if (ActiveFilter == FileProcessingOptions.Unknown)
      {
        S = "-";
      }
      if (ActiveFilter == FileProcessingOptions.MSWordFilter)
      {
        S = "MSWord (";
        if (WordSegParagraph) S += "Seg:Par";
        else S += "Seg:Sen";
        // T collects H, C and WA, each followed by a comma, and the last comma is cut. Example:
        // Word with paragraph segmentation, hidden text and WordArt gives T = "H,WA," trimmed to
        // "H,WA", and the label "MSWord (Seg:Par; H,WA)".
        string T = "";
        if (WordExtrHiddenText) T += "H,";
        if (WordExtrComments) T += "C,";
        if (WordExtrWordArt) T += "WA,";
        if (T != "")
        {
          S += "; ";
          T = T.Substring(0, T.Length - 1);
        }
        S += T + ")";
      }
      if (ActiveFilter == FileProcessingOptions.MSVisioFilter)
      {
        S = "MSVisioXml";
      }
      if (ActiveFilter == FileProcessingOptions.MSExcelFilter)
      {
        S = "MSExcel (";
        if (ExcelSegParagraph) S += "Seg:Par";
        else S += "Seg:Sen";
        S += ")";
      }
      if (ActiveFilter == FileProcessingOptions.MSPowerPointFilter)
      {
        S = "MSPowerPoint (";
        if (PowerPointSegParagraph) S += "Seg:Par";
        else S += "Seg:Sen";
        S += ")";
      }
      if (ActiveFilter == FileProcessingOptions.PlainTextFilter)
      {
        S = "Text";
      }
      if (ActiveFilter == FileProcessingOptions.MifFilter)
      {
        S = "MIF";
      }
      if (ActiveFilter == FileProcessingOptions.XMLFilter)
      {
        // A null declaration gives just "XML", with no encoding shown.
        if (XMLEncodingDeclaration == null)
        {
          S = "XML";
        }
        else
        {
          // The declaration is added after a slash only when it is non-empty and differs from the
          // input encoding, ignoring case. Input UTF-8 with declaration utf-16 gives "XML
          // (UTF-8/utf-16)". Declaration utf-8, or an empty one, gives "XML (UTF-8)".
          string T = XMLInputEncoding;
          if ((XMLEncodingDeclaration != "") && (XMLInputEncoding.ToLower() != XMLEncodingDeclaration.ToLower()))
            T += "/" + XMLEncodingDeclaration;
          S = "XML (" + T + ")";
        }
      }
      if (ActiveFilter == FileProcessingOptions.ASPXFilter)
      {
        S = "ASPX (" + XMLInputEncoding + ")";
      }
      if (ActiveFilter == FileProcessingOptions.HTMLFilter)
      {
        S = "HTML (" + XMLInputEncoding + ")";
      }
      if (ActiveFilter == FileProcessingOptions.IDMLFilter)
      {
        S = "IDML";
      }
      if (ActiveFilter == FileProcessingOptions.ODTFilter)
      {
        S = "OpenOffice";
      }
      return S;
    }

    #region Static methods

    /// <summary>
    /// Suggests a filter based on file extension
    /// </summary>
    /// <param name="filename">Name of the file</param>
    /// <returns>Filter type</returns>
    public static int SuggestFilter(string filename)
    {
      // Matching ignores case: Report.DOCX yields .docx and then MSWordFilter.
      string E = System.IO.Path.GetExtension(filename);
      switch (E.ToLower())
      {
        case ".doc":
        case ".docx":
          return MSWordFilter;
        case ".xlsx":
          return MSExcelFilter;
        case ".pptx":
          return MSPowerPointFilter;
        case ".html":
        case ".htm":
          return HTMLFilter;
        case ".txt":
          return PlainTextFilter;
        case ".mif":
          return MifFilter;
        case ".xml":
          return XMLFilter;
        case ".aspx":
          return ASPXFilter;
        case ".vdx":
          return MSVisioFilter;
        case ".idml":
          return IDMLFilter;
        case ".odt":
          return ODTFilter;
      }
      // Any other extension, or none at all, falls back to plain text. For example, .xls and .ppt
      // are not listed, so they end up here too.
      return PlainTextFilter;
    }

    #endregion
  }
}
