/*
 * Turns one configuration line into a rule for an XML element: the element name, an optional
 * attribute test with an optional value, and the Internal and Extract flags. The constructor
 * parses the line with regular expressions. It sets Recognized only when the parse succeeds and
 * the names pass the XML name check. XPath then rebuilds a query from whichever parts were filled
 * in.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace VelleLio.Common.Interop
{
    public class TradosXmlDefinitionElement
    {
        public string Name { get; set; }

        public string Attribute { get; set; }

        public string AttiruteValue { get; set; }

        public bool Internal { get; set; }

        public bool Extract { get; set; }

        public bool Recognized { get { return _recognized; } }

        public string XPath
        {
            get
            {
                String ret = "//" + Name;

                if (!String.IsNullOrEmpty(Attribute))
                {
                    ret += "[@" + Attribute;

                    if (!String.IsNullOrEmpty(AttiruteValue))
                        ret += "='" + AttiruteValue + "'";

                    ret += "]";
                }
                return ret;
            }
        }

        private bool _recognized = false;

        public TradosXmlDefinitionElement() { }

        public TradosXmlDefinitionElement(string configLine) : this()
        {
            // Group 1 is the text after the first '=' up to the next ':', and group 2 runs to the
            // following ':' or the end. So x=para[@type="note"]:Internal,Group: gives left
            // para[@type="note"] and right Internal,Group.
            var lineParseResult = Regex.Match(configLine, @"=(.+?):(.+?)(:|$)");
            // On no match, every property stays unset and Recognized stays false.
            if (lineParseResult.Success)
            {
                var left = lineParseResult.Groups[1].Value;
                var right = lineParseResult.Groups[2].Value;
                if (left.Contains('['))
                {
                    Match leftParse = Regex.Match(left, @"(.+)\[@(.+)]");
                    Name = leftParse.Groups[1].Value;
                    // EncodeName changes any invalid XML name, so a mismatch, like a bracket that
                    // is not in the attribute form, means no usable XPath and the rule stays
                    // unrecognized.
                    if (!leftParse.Success || XmlConvert.EncodeName(Name) != Name)
                    {
                        _recognized = false;
                        return;
                    }
                    // Without '=' the rule only tests that the attribute is present.
                    if (!leftParse.Groups[2].Value.Contains('='))
                        Attribute = leftParse.Groups[2].Value;
                    else
                    {
                        string attString = leftParse.Groups[2].Value;
                        Match attParse = Regex.Match(attString, @"(.+)=""(.+)""");
                        // When the value is not in double quotes, Attribute stays unset, the XPath
                        // is just //Name, and the rule still counts as recognized.
                        if (attParse.Success)
                        {
                            Attribute = attParse.Groups[1].Value;
                            AttiruteValue = attParse.Groups[2].Value;
                        }
                    }
                }
                else
                {
                    if (XmlConvert.EncodeName(left) != left)
                    {
                        _recognized = false;
                        return;
                    }
                    Name = left;
                }
                // Flag matching is exact and case-sensitive. In the example, Internal is true and
                // Extract is false.
                var rightParse = right.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                Internal = rightParse.Contains("Internal");
                Extract = !rightParse.Contains("Group");
                _recognized = true;
            }
        }
    }
}
