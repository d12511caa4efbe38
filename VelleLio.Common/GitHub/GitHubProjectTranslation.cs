/*
 * Describes one target language of a project: the language id and code, whether it is enabled and
 * who translates it. It is either built empty and filled through setters, or loaded from a
 * database row whose GPENABLED integer becomes the Enabled flag, true for any nonzero value.
 */
using System;
using System.Data;

namespace VelleLio.Common.GitHub
{
    /// <summary>
    /// Information about tranlation progress
    /// </summary>
    [Serializable]
    public class GitHubProjectTranslation
    {
        private long _targetLangId;
        private string _targetLangCode;
        private bool _enabled;
        private long _translatorId;
        private string _translatorName;

        public long TargetLangId { get { return _targetLangId; } set { _targetLangId = value; } }
        public string TargetLangCode { get { return _targetLangCode; } set { _targetLangCode = value; } }
        public bool Enabled { get { return _enabled; } set { _enabled = value; } }
        public long TranslatorId { get { return _translatorId; } set { _translatorId = value; } }
        public string TranslatorName { get { return _translatorName; } set { _translatorName = value; } }

        public GitHubProjectTranslation()
        {
        }

        public GitHubProjectTranslation(DataRow drTranslation) : this() { LoadDataRow(drTranslation); }

        public void LoadDataRow(DataRow drTranslation)
        {
            TargetLangId = (long)drTranslation["GPLANGTRG"];
            TargetLangCode = drTranslation["LANGCODE"].ToString();
            Enabled = (int)drTranslation["GPENABLED"] != 0;
            // The name joins the last name, a space and the first name, in that order.
            TranslatorName = drTranslation["TRANSLATORLNAME"] + " " + drTranslation["TRANSLATORFNAME"];
            TranslatorId = (long)drTranslation["GPTRANSLATOR"];
        }

        /// <summary>
        /// Prints ids rather than names, so translator 12 working into language 3 prints "12 to
        /// lang: 3".
        /// </summary>
        public override string ToString() { return string.Format("{0} to lang: {1}", TranslatorId, TargetLangId); }
    }
}
