/*
 * Holds extra per-file options: an XML fragment of filter-specific settings kept as raw markup,
 * and a list of segmentation-rule exception strings. SerializeToXml places the fragment inside an
 * options root and appends a srx-exceptions element last. LoadXml reads every exception element
 * anywhere in the document, strips that trailing element, and keeps the rest of the root's content
 * as the fragment.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace VelleLio.Common
{
  public class ExtendedFileProcessingOptions
  {
    public string FilterSpecificXml;
    public List<string> SRXExceptions;

    public ExtendedFileProcessingOptions()
    {
      SRXExceptions = new List<string>();
      FilterSpecificXml = "";
    }

    public ExtendedFileProcessingOptions(string initialXml)
    {
      SRXExceptions = new List<string>();
      FilterSpecificXml = "";
      if (initialXml.Trim() != "")
      {
        LoadXml(initialXml);
      }
    }

    public void LoadXml(string initialXml)
    {
      if (initialXml.Trim() == "")
        return;

      XmlDocument xml = new XmlDocument();
      xml.XmlResolver = null;
      xml.LoadXml(initialXml);

      XmlNodeList Excps = xml.SelectNodes("//srx-exceptions/exception");
      if (Excps != null)
      {
        // Exceptions are added to the current list, so loading into an object that already holds
        // some keeps the old ones as well.
        foreach (XmlNode N in Excps)
          SRXExceptions.Add(N.InnerText);
      }

      // The fragment is what SerializeToXml put before the exceptions it appends last.
      XmlElement Root = xml.DocumentElement;
      if (Root.LastChild != null && Root.LastChild.Name == "srx-exceptions")
        Root.RemoveChild(Root.LastChild);
      FilterSpecificXml = Root.InnerXml;
    }

    public string SerializeToXml()
    {
      XmlDocument xml = new XmlDocument();

      XmlElement Root = xml.CreateElement("options");
      // Setting InnerXml parses the fragment, so it has to be well-formed XML content. A blank
      // fragment leaves the root empty.
      if (FilterSpecificXml.Trim() != "")
        Root.InnerXml = FilterSpecificXml;

      // Exceptions to segmentation rules
      if (SRXExceptions.Count > 0)
      {
        XmlElement Parent = xml.CreateElement("srx-exceptions");
        XmlElement Element;
        foreach (string S in SRXExceptions)
        {
          Element = xml.CreateElement("exception");
          Element.InnerText = S;
          Parent.AppendChild(Element);
        }
        Root.AppendChild(Parent);
      }

      xml.AppendChild(Root);
      return xml.OuterXml;
    }

  }

}
