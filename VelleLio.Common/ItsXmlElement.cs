/*
 * Models an XML element's name and attributes for ITS-style processing, along with translate and
 * external flags. An element is filled from an XmlReader positioned on the element. AddAttribute
 * merges repeated attribute names into one entry, and Merge folds another element's settings into
 * this one. An element with no attributes keeps a null attribute list, and Merge treats that null
 * as a flag-only element and copies its Translate and External settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace VelleLio.Common
{
    [Serializable]
    public class ItsXmlElement
    {
        private string tag = "";
        /// <summary>
        /// xml element tag name
        /// </summary>
        public string Tag {
            get { return tag; }
            set { tag = value; }
        }

        private bool external = true;
        public bool External {
            get { return external; }
            set { external = value; }
        }

        /// <summary>
        /// Stays null until a parsed node has attributes, or until Merge creates the list.
        /// </summary>
        private List<ItsXmlAttribute> attributes = null;
        public List<ItsXmlAttribute> Attributes {
            get { return attributes; }
            set { attributes = value; }
        }

        /// <summary>
        /// Defaults to true, so elements translate unless a merge copies a false value.
        /// </summary>
        public bool Translate = true;

        public ItsXmlElement()
        {

        }

        public ItsXmlElement(XmlReader xmlReader)
        {
            ParseXmlNode(xmlReader);
        }

        /// <summary>
        /// Reads the reader's current node name, then steps through its attributes; afterwards the
        /// reader sits on the last attribute, not on the element.
        /// </summary>
        public void ParseXmlNode(XmlReader xmlReader)
        {
            tag = xmlReader.Name;
            if (xmlReader.HasAttributes)
            {
                if(attributes == null) attributes = new List<ItsXmlAttribute>();
                while (xmlReader.MoveToNextAttribute())
                {
                    AddAttribute(xmlReader.Name, xmlReader.Value);
                }
            }
        }

        /// <summary>
        /// Attribute names stay unique in the list. A repeated name passes its value to the
        /// existing entry's AddValue, and a new name gets a new ItsXmlAttribute.
        /// </summary>
        public void AddAttribute(string attribute, string value)
        {
            bool bUpdated = false;
            foreach (ItsXmlAttribute at in attributes)
            {
                if(at.Attribute == attribute)
                {
                    bUpdated = true;
                    at.AddValue(value);
                    break;
                }
            }            
            if(!bUpdated)
            {
                ItsXmlAttribute at = new ItsXmlAttribute(attribute, value);
                attributes.Add(at);
            }
        }

        /// <summary>
        /// Attributes are matched by name. SingleOrDefault relies on names being unique in this
        /// list, which AddAttribute maintains.
        /// </summary>
        public void Merge(ItsXmlElement element)
        {
            if (element.Attributes == null)
            {
                Translate = element.Translate; // when <xxx translate="yes" /> - must stay as such
                External = element.External;
            }
            else
            {
                if (Attributes == null) Attributes = new List<ItsXmlAttribute>(); // just in case - shouldn't really happen
                foreach (ItsXmlAttribute paramAttribute in element.Attributes)
                {

                    ItsXmlAttribute existingAttribute = Attributes.SingleOrDefault(at => at.Attribute == paramAttribute.Attribute);
                    // The incoming attribute object itself is added, so both elements share that
                    // instance.
                    if (existingAttribute == null) Attributes.Add(paramAttribute);
                    else // merge values
                    {
                        // The incoming element wins: its TranslateTag replaces the existing one.
                        existingAttribute.TranslateTag = paramAttribute.TranslateTag;
                        if (paramAttribute.Values != null)
                        {
                            foreach (string v in paramAttribute.Values.Keys)
                            {
                                existingAttribute.AddValue(v);
                                // AddValue registers the key first, then the incoming value
                                // overwrites any existing entry for that key.
                                existingAttribute.Values[v] = paramAttribute.Values[v];
                            }
                        }
                    }
                }
            }
        }

        public override string ToString()
        {
            // Gives the tag alone, or for example "p[a, b]" from each attribute's ToString, with
            // the trailing ", " removed.
            string sResult = tag;
            if (attributes != null)
            {
                sResult += "[";
                foreach (ItsXmlAttribute pair in attributes) sResult += pair.ToString() + ", ";
                sResult = sResult.Substring(0, sResult.Length - 2) + "]";
            }
            return sResult;
        }
    }
}
