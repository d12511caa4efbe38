/*
 * Describes one project of a repository: its name, path, source language, native-check settings,
 * last synchronization time and a collection of per-language translations. An instance is either
 * created empty, with Id -1 and no availability, or loaded from a database row, which marks it as
 * available in TU. The synchronization time is held in UTC and exposed in local time through a
 * converting property pair. Translations start as an empty collection and are not filled by the
 * row loader.
 */
using System;
using System.Data;

namespace VelleLio.Common.GitHub
{
    /// <summary>
    /// Project information of a GitHub or server repository
    /// </summary>
    [Serializable]
    public class GitHubProject
    {
        private long _id;
        private string _name;
        private string _path;
        private long _soruceLanguageId;
        private string _sourceLanguageCode;
        private DateTime? _lastSynchronizationUtc;
        private bool _isNativeCheck;
        private long? _nativeCheckerId;
        private string _nativeCheckerName;
        private bool _availableGIT;
        private bool _availableTU;
        private string _description;
        /// <summary>
        /// Set to an empty collection by the default constructor, which the row constructor also
        /// runs before loading.
        /// </summary>
        private GitHubProjectTranslationCollection _translations;

        public long Id { get { return _id; } set { _id = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public string Path { get { return _path; } set { _path = value; } }
        public long SoruceLanguageId { get { return _soruceLanguageId; } set { _soruceLanguageId = value; } }
        public string SourceLanguageCode { get { return _sourceLanguageCode; } set { _sourceLanguageCode = value; } }
        /// <summary>
        /// Reading converts the stored UTC value to local time and writing converts back, with null
        /// passed through in both directions.
        /// </summary>
        public DateTime? LastSynchronization { get { return LastSynchronizationUtc.HasValue ? LastSynchronizationUtc.Value.ToLocalTime() : (DateTime?)null; } set { LastSynchronizationUtc = value.HasValue ? value.Value.ToUniversalTime() : (DateTime?)null; } }
        public DateTime? LastSynchronizationUtc { get { return _lastSynchronizationUtc; } set { _lastSynchronizationUtc = value; } }
        public bool IsNativeCheck { get { return _isNativeCheck; } set { _isNativeCheck = value; } }
        public long? NativeCheckerId { get { return _nativeCheckerId; } set { _nativeCheckerId = value; } }
        public string NativeCheckerName { get { return _nativeCheckerName; } set { _nativeCheckerName = value; } }
        public bool AvailableInGIT { get { return _availableGIT; } set { _availableGIT = value; } }
        public bool AvailableInTU { get { return _availableTU; } set { _availableTU = value; } }
        public string Description { get { return _description; } set { _description = value; } }
        public GitHubProjectTranslationCollection Translations { get { return _translations; } set { _translations = value; } }

        public GitHubProject()
        {
            Id = -1;
            AvailableInGIT = false;
            AvailableInTU = false;
            Translations = new GitHubProjectTranslationCollection();
        }

        public GitHubProject(DataRow drProject) : this() { LoadDataRow(drProject); }

        public void LoadDataRow(DataRow drProject)
        {
            AvailableInTU = true;
            Id = (long)drProject["GPID"];
            Name = drProject["GPNAME"].ToString();
            IsNativeCheck = (int)drProject["GPNATIVECHECK"] != 0;
            // The checker column is cast only when native check is on, so it may hold DBNull
            // otherwise without the cast throwing.
            NativeCheckerId = IsNativeCheck ? (long)drProject["GPNATIVECHECKER"] : (long?)null;
            NativeCheckerName = drProject["NCLNAME"] + " " + drProject["NCFNAME"];
            Path = drProject["GITNAME"].ToString();
            SoruceLanguageId = (long)drProject["GPLANGSRC"];
            SourceLanguageCode = drProject["LANGSRCCODE"].ToString();
            Description = drProject["GPDESCRIPTION"].ToString();
            // Assigning through the local-time property passes the database value to
            // ToUniversalTime, which treats an unspecified kind as local time; DBNull gives null.
            LastSynchronization = DBNull.Value != drProject["GPSYNCHRONIZED"] ? (DateTime)drProject["GPSYNCHRONIZED"] : (DateTime?)null;
        }

        public override string ToString()
        {
            // Each flag prints its label or nothing, so a project named Docs available only in TU
            // prints as "Docs (,TU)".
            return string.Format("{0} ({1},{2})", Name, AvailableInGIT ? "GIT" : "", AvailableInTU ? "TU" : "");
        }
    }
}
