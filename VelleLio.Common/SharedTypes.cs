/*
 * Keeps a project's settings as typed properties with default values, plus a bindable list type
 * for project packages. ProjectSettings moves its values to and from a DataTable by reflecting
 * over its own public properties, so every property is also a storage key. SaveInTable writes one
 * row per property into KEY, VALUE and TYPE columns. LoadFromTable looks rows up by an AKEY column
 * and reads an AVALUE column, parsing each value according to the property's CLR type.
 */
namespace VelleLio.Common
{
    using System;
    using System.Reflection;
    using System.ComponentModel;
    using System.Data;


    #region ProjectPackageCollection
    /// <summary>
    /// BindingList raises list-changed events when items are added, removed or replaced, so bound
    /// controls follow edits to the package list.
    /// </summary>
    [Serializable()]
    public class ProjectPackageCollection : BindingList<ProjectPackage>
    {
        /// <summary>
        /// The parameterless constructor starts with an empty list.
        /// </summary>
        public ProjectPackageCollection() { }
    }
    #endregion

    /// <summary>
    /// Every field starts at a default, so a fresh instance is usable before any load, and a
    /// property with no row in the loaded table keeps that default.
    /// </summary>
    [Serializable()]
    public class ProjectSettings
    {
        #region private defaults decl

        private bool _FirstOpen = true;

        private bool _tasksProofreading = true;
        private bool _tasksDontReview100Matches = false;
        private bool _tasksDontReviewContextMatches = true;
        private bool _tasksTerminologyExtraction = true;

        private bool _assestsLangStrict = false;

        private bool _trackChanges = true;

        /// <summary>
        /// The discount setters accept any int: no range check or clamping happens here or in
        /// LoadFromTable.
        /// </summary>
        private int _discountTranslationRep = 75;
        private int _discountReviewRep = 0;
        private int _discountTranslation100Context = 75;
        private int _discountReview100Context = 75;

        private bool _extractNouns = true;
        private bool _extractVerbs = false;
        private bool _extractAdjectives = false;
        private bool _extractAdverbs = false;
        private bool _extractPhrasesUnknown = true;

        private bool _analizeRangesDefault = true;
        private bool _analizeRangesCustom = false;
        private bool _analizeValid = false;

        private bool _workAllocationValid = false;

        private bool _costEstimationValid = false;

        private int _timeMargin = 10;

        /// <summary>
        /// The package size starts from a shared constant rather than a literal, so changing
        /// Constants.DefaultPackageSize changes the default for every new ProjectSettings.
        /// </summary>
        private int _packageSize = Constants.DefaultPackageSize;
        private bool _fixedPackageSize = true;

        /// <summary>
        /// This field is a long, so LoadFromTable reads the currency through its Int64 branch.
        /// </summary>
        private long _currency = Constants.DefaultCurrencyId;

        private bool _DontPropagateNonEquiv = true;
        private int _PreTransMatchLevel = 100;
        private bool _PreTransUseTMPenalties = true;
        private bool _PreTransMultiple = true;

        /// <summary>
        /// The four sequence indices default to 0, 1, 2 and 3; nothing in this class keeps them
        /// distinct or within any range.
        /// </summary>
        private int _PreTransSeqTMPrioIdx = 0;
        private int _PreTransSeqReviewedIdx = 1;
        private int _PreTransSeqMyTransIdx = 2;
        private int _PreTransSeqMostFrequentIdx = 3;

        private bool _PreTransDontSeqNewest = true;
        private bool _PreTransDontSeqDontPre = false;

        private bool _PreTransInsertSource = false;
        private bool _PreTransLeaveTarget = true;
        #endregion

        #region properties
		/// <summary>
		/// Property names double as the stored keys, so renaming a property means a value stored
		/// under the old name is no longer found and the default stays.
		/// </summary>
		public bool FirstOpen
		{
			get { return _FirstOpen; }
			set { _FirstOpen = value; }
		}

        public bool tasksProofreading
        {
			get { return _tasksProofreading; }
			set { _tasksProofreading = value; }
        }
        public bool tasksDontReview100Matches
        {
            get { return _tasksDontReview100Matches; }
            set { _tasksDontReview100Matches = value; }
        }
        public bool tasksDontReviewContextMatches
        {
            get { return _tasksDontReviewContextMatches; }
            set { _tasksDontReviewContextMatches = value; }
        }
        public bool tasksTerminologyExtraction
        {
            get { return _tasksTerminologyExtraction; }
            set { _tasksTerminologyExtraction = value; }
        }

		public bool assestsLangStrict
		{
			get { return _assestsLangStrict; }
			set { _assestsLangStrict = value; }
		}

		public bool TrackChanges
		{
			get { return _trackChanges; }
			set { _trackChanges = value; }
		}

        public int discountTranslationRep
        {
			get { return _discountTranslationRep; }
			set { _discountTranslationRep = value; }
        }
        public int discountReviewRep
        {
            get { return _discountReviewRep; }
            set { _discountReviewRep = value; }
        }
        public int discountTranslation100Context
        {
            get { return _discountTranslation100Context; }
            set { _discountTranslation100Context = value; }
        }
        public int discountReview100Context
        {
            get { return _discountReview100Context; }
            set { _discountReview100Context = value; }
        }

        public bool extractNouns
        {
            get { return _extractNouns; }
            set { _extractNouns = value; }
        }
        public bool extractVerbs
        {
            get { return _extractVerbs; }
            set { _extractVerbs = value; }
        }
        public bool extractAdjectives
        {
            get { return _extractAdjectives; }
            set { _extractAdjectives = value; }
        }
        public bool extractAdverbs
        {
            get { return _extractAdverbs; }
            set { _extractAdverbs = value; }
        }
        public bool extractPhrasesUnknown
        {
            get { return _extractPhrasesUnknown; }
            set { _extractPhrasesUnknown = value; }
        }

        public bool analizeRangesDefault
        {
            get { return _analizeRangesDefault; }
            set { _analizeRangesDefault = value; }
        }
        public bool analizeRangesCustom
        {
            get { return _analizeRangesCustom; }
            set { _analizeRangesCustom = value; }
        }
        public bool analizeValid
        {
            get { return _analizeValid; }
            set { _analizeValid = value; }
        }

        public bool workAllocationValid
        {
            get { return _workAllocationValid; }
            set { _workAllocationValid = value; }
        }
        public bool costEstimationValid
        {
            get { return _costEstimationValid; }
            set { _costEstimationValid = value; }
        }

        public int timeMargin
        {
            get { return _timeMargin; }
            set { _timeMargin = value; }
        }
        public int packageSize
        {
            get { return _packageSize; }
            set { _packageSize = value; }
        }
        public bool fixedPackageSize
        {
            get { return _fixedPackageSize; }
            set { _fixedPackageSize = value; }
        }
		/// <summary>
		/// The long type sends this property through the "Int64" case when loading and gives it
		/// TYPE "Int64" when saving.
		/// </summary>
		public long currency
		{
			get { return _currency; }
			set { _currency = value; }
		}

        public bool DontPropagateNonEquiv
        {
            get { return _DontPropagateNonEquiv; }
            set { _DontPropagateNonEquiv = value; }
        }
        public int PreTransMatchLevel
        {
            get { return _PreTransMatchLevel; }
            set { _PreTransMatchLevel = value; }
        }
        public bool PreTransUseTMPenalties
        {
            get { return _PreTransUseTMPenalties; }
            set { _PreTransUseTMPenalties = value; }
        }
        public bool PreTransMultiple
        {
            get { return _PreTransMultiple; }
            set { _PreTransMultiple = value; }
        }
        public int PreTransSeqTMPrioIdx
        {
            get { return _PreTransSeqTMPrioIdx; }
            set { _PreTransSeqTMPrioIdx = value; }
        }
        public int PreTransSeqReviewedIdx
        {
            get { return _PreTransSeqReviewedIdx; }
            set { _PreTransSeqReviewedIdx = value; }
        }
        public int PreTransSeqMyTransIdx
        {
            get { return _PreTransSeqMyTransIdx; }
            set { _PreTransSeqMyTransIdx = value; }
        }
        public int PreTransSeqMostFrequentIdx
        {
            get { return _PreTransSeqMostFrequentIdx; }
            set { _PreTransSeqMostFrequentIdx = value; }
        }
        public bool PreTransDontSeqNewest
        {
            get { return _PreTransDontSeqNewest; }
            set { _PreTransDontSeqNewest = value; }
        }
        public bool PreTransDontSeqDontPre
        {
            get { return _PreTransDontSeqDontPre; }
            set { _PreTransDontSeqDontPre = value; }
        }
        public bool PreTransInsertSource
        {
            get { return _PreTransInsertSource; }
            set { _PreTransInsertSource = value; }
        }
        public bool PreTransLeaveTarget
        {
            get { return _PreTransLeaveTarget; }
            set { _PreTransLeaveTarget = value; }
        }
        #endregion

        #region methods

        // reflection version
        public void LoadFromTable(DataTable dt)
        {
            // GetProperties returns the public properties, so a newly added property is loaded and
            // saved without further code, as long as its type is Int32, Int64, String or Boolean
            // for loading.
            PropertyInfo[] oProperties = this.GetType().GetProperties();

            foreach (PropertyInfo oProperty in oProperties)
            {
                // The filter is a DataTable expression comparing column AKEY to a quoted literal,
                // for example AKEY='timeMargin'.
                string kSearch = "AKEY='" + oProperty.Name + "'";

                // If several rows share a key, only the first row returned is used below.
                DataRow[] arr = dt.Select(kSearch);

                // item property is not stored in table!
                if (arr.Length == 0)
                    continue;

                // A failed parse, a DBNull cast or a missing AVALUE column throws, is swallowed,
                // and leaves that property at its current value while the loop moves on.
                try
                {
                    // The switch matches the short type name, so a property of any other type is
                    // left unchanged.
                    switch (oProperty.PropertyType.Name)
                    {
                        case "Int32":
                            // The cell is turned into text before parsing: "75" gives 75, while
                            // "abc" raises a FormatException that the catch below absorbs.
                            oProperty.SetValue(this, Int32.Parse(arr[0]["AVALUE"].ToString()), null);
                            break;
                        case "Int64":
                            oProperty.SetValue(this, Int64.Parse(arr[0]["AVALUE"].ToString()), null);
                            break;
                        case "String":
                            // The cell is cast straight to String, so a DBNull cell throws and the
                            // property keeps its value.
                            oProperty.SetValue(this, (String)arr[0]["AVALUE"], null);
                            break;
                        case "Boolean":
                            // The comparison ignores case, so "True" as written by
                            // Boolean.ToString becomes true, while "1", "yes" or an empty string
                            // become false.
                            if ((((String)arr[0]["AVALUE"]).ToLower() == "true"))
                                oProperty.SetValue(this, true, null);
                            else
                                oProperty.SetValue(this, false, null);
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception)
                {
                    // ignore exceptions
                }
            }
        }
        /// <summary>
        /// Builds a new table named tableName with one row per public property; the caller owns the
        /// returned table.
        /// </summary>
        public DataTable SaveInTable(String tableName)
        {
            // performs a reverse of the LoadFromTable, using reflection to show all properties
            // but this time including the type of property as given by the reflection

            DataTable dtret = new DataTable(tableName);
            // All three columns are strings, so every value is stored as text and type information
            // survives only in the TYPE column.
            dtret.Columns.Add("KEY", typeof(string));
            dtret.Columns.Add("VALUE", typeof(string));
            dtret.Columns.Add("TYPE", typeof(string));

            PropertyInfo[] oProperties = this.GetType().GetProperties();

            foreach (PropertyInfo oProperty in oProperties)
            {
                DataRow dr = dtret.NewRow();

                dr["KEY"] = oProperty.Name;
                // Every property here is a value type, so GetValue returns a boxed value and
                // ToString produces text such as "True" or "10".
                dr["VALUE"] = oProperty.GetValue(this, null).ToString();
                // TYPE holds the same short names that LoadFromTable switches on, for example
                // "Int32", "Int64" or "Boolean".
                dr["TYPE"] = oProperty.PropertyType.Name;

                // Rows are added in the order GetProperties returns them, and no order is
                // promised, so readers should find rows by KEY and not by position.
                dtret.Rows.Add(dr);
            }

            return dtret;
        }

        #endregion
    }
}
