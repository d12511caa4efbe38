/*
 * Reads a tag definition configuration from a file or a string and turns the lines of its [Tags]
 * section into TradosXmlDefinitionElement objects. Both load methods store the lines and then call
 * Parse, which appends each element that reports itself recognized to Elements. That list is never
 * cleared, so a second load adds to the elements of the first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace VelleLio.Common.Interop
{
    public class TradosXmlDefinitionParser
    {
        private List<TradosXmlDefinitionElement> _elements;
        private string[] _configLines;

        public List<TradosXmlDefinitionElement> Elements
        {
            get { return _elements; }
        }

        public TradosXmlDefinitionParser()
        {
            _elements = new List<TradosXmlDefinitionElement>();
        }

        public void LoadFile(string path)
        {
            _configLines = File.ReadAllLines(path);
            Parse();
        }

        public void LoadText(string config)
        {
            // Splitting on both CR and LF with empty entries removed treats a CRLF pair as one
            // break and drops blank lines, which ReadAllLines keeps.
            _configLines = config.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            Parse();
        }

        private bool Parse()
        {
            if (_configLines == null)
                return false;
            
            bool tags = false;

            foreach (string line in _configLines)
            {
                // Only the lines after one starting with "[Tags]" are used, up to the next line
                // starting with "[".
                if (line.StartsWith("[Tags]"))
                {
                    tags = true;
                    continue;
                }

                if (!tags)
                    continue;

                if (line.StartsWith("["))
                    break;
                if (line.Trim() == "")
                    continue;

                TradosXmlDefinitionElement element = new TradosXmlDefinitionElement(line);
                if (element.Recognized)
                    _elements.Add(element);
            }

            return true;
        }

    }
}
