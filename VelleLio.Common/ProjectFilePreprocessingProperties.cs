/*
 * Holds the preprocessing notes read from an XML string and answers questions about them as a
 * group. ParseXml appends one ProjectFilePreprocessingProperty per info/item element to the shared
 * list. Pictures, HasProperties, Severity, ContainsCode and GetInfoText then read that same list,
 * so they reflect only what parsing has added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace VelleLio.Common
{
    [Serializable]
    public class ProjectFilePreprocessingProperties: IEnumerable
    {
        private List< ProjectFilePreprocessingProperty > properties = new List<ProjectFilePreprocessingProperty>();

        private string resxPrefix = "sProjectFilePreCode";

        public int Pictures
        {
            get
            {
                // Sums the parameters of the Word, PowerPoint and Excel picture notes; a Word note
                // "3" and an Excel note "2" give 5.
                int pics = 0;
                int count;
                // A parameter that is not a number adds nothing; the other notes are still counted.
                try
                {
                    foreach (ProjectFilePreprocessingProperty pfpp in properties)
                        if ((pfpp.Code == Constants.DocProcessingInfo_WordPictures ||
                            pfpp.Code == Constants.DocProcessingInfo_PptxPictures ||
                            pfpp.Code == Constants.DocProcessingInfo_XlsxPictures) && int.TryParse(pfpp.Parameter, out count))
                            pics += count;
                }
                catch { }

                return pics;
            }
        }

        public bool HasProperties
        {
            get
            {
                return properties.Count > 0;
            }
        }

        public enum PropertiesSeverity { None = 0, Information, Warning }

        public PropertiesSeverity Severity
        {
            get
            {
                // An empty list gives None; otherwise one Warning note is enough to make the whole
                // set Warning.
                if (properties.Count == 0)
                    return PropertiesSeverity.None;

                foreach (ProjectFilePreprocessingProperty pfpp in properties)
                    if (pfpp.Severity == ProjectFilePreprocessingProperty.PropertySeverity.Warning)
                        return PropertiesSeverity.Warning;

                return PropertiesSeverity.Information;
            }
        }

        public string GetInfoText(System.Resources.ResourceManager resx, string resxPrefix)
        {
            string text = "";

            // Every note ends with "\r\n", including the last. A note with no matching resource
            // adds only a blank line.
            foreach (ProjectFilePreprocessingProperty pfpp in properties)
                text += pfpp.GetInfo(resx, resxPrefix) + "\r\n";

            return text;
        }

        public string GetInfoText(System.Resources.ResourceManager resx)
        {
            return GetInfoText(resx, resxPrefix);
        }

        public void ParseXml(string xml)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Clearing the resolver stops LoadXml from fetching external DTDs or entities
                // while the string is parsed.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xml);

                // Matches item elements that are direct children of an info element at any depth
                // in the document.
                XmlNodeList nodes = xmlDoc.SelectNodes("//info/item");

                long code;
                string info;

                foreach (XmlElement node in nodes)
                {
                    // Items without a code attribute are skipped; a code that long.Parse rejects
                    // throws into the catch below.
                    if (node.HasAttribute("code"))
                    {
                        code = long.Parse(node.GetAttribute("code"));
                        info = node.InnerText;

                        properties.Add(new ProjectFilePreprocessingProperty(code, info));
                    }
                }
            }
            catch
            {
                // Any failure empties the whole list, including notes added before this call, so
                // no partial result is left.
                properties.Clear();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return properties.GetEnumerator();
        }

        public bool ContainsCode(params long [] codes)
        {
            // True as soon as one of the given codes is present; calling with no codes returns
            // false.
            foreach(long code in codes)
                if (properties.Count(i => i.Code == code) > 0)
                    return true;

            return false;
        }
    }
}
