/*
 * Stores one preprocessing note as a numeric code and a text parameter. The code gives the note's
 * severity and also selects a resource string, into which the parameter is formatted.
 */
using System;
using System.Text;

namespace VelleLio.Common
{
    [Serializable]
    public class ProjectFilePreprocessingProperty
    {
        private long code = -1;
        private string parameter = "";

        private string resxPrefix = "sProjectFilePreCode";

        public long Code
        {
            get { return code; }
        }

        public string Parameter
        {
            get { return parameter; }
        }

        public enum PropertySeverity
        {
            Information = 0,
            Warning
        }

        public PropertySeverity Severity
        {
            get
            {
                // Only the last three digits of the code count: 2350 gives 350, so Information;
                // 2501 gives 501, so Warning.
                if ((code % 1000) <= 500)
                    return PropertySeverity.Information;
                else
                    return PropertySeverity.Warning;
            }
        }

        public ProjectFilePreprocessingProperty(long code, string info)
        {
            this.code = code;
            this.parameter = info;
        }

        public string GetInfo( System.Resources.ResourceManager resx )
        {
            return GetInfo(resx, resxPrefix);
        }

        public string GetInfo(System.Resources.ResourceManager resx, string resxPrefix)
        {
            // The key is the prefix followed by the code's digits. If no resource exists for it,
            // the result is an empty string.
            string resource = resx.GetString(resxPrefix + code.ToString() );
            if (resource != null)
                return string.Format(resource, parameter);
            else
                return "";
        }
    }
}
