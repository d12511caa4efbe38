namespace VelleLio.Common
{
    using System;
    using System.Data;

    /// <summary>
    /// Represent all content of one Term
    /// </summary>
    [Serializable]
    public class TerminologyTerm:DataBase
    {
        #region Fields

        private long _id;
        private long _conceptId;
        private string _text;
        private long _language;
        private bool _defaultTerm;
        private long _creator;
        private long? _modifier;
        private long? _reviewer;
        private DateTime _createdUtc;
        private DateTime? _modifiedUtc;
        private DateTime? _reviewedUtc;
        private TerminologyEntrySource _source;
        private string _languageCode;
        private string _usage;
        private string _notes;
        private string _context;
        private string _abbreviation;
        private bool _prohibited;
        private string _modifierName;
        private string _creatorName;
        private string _reviewerName;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the term id
        /// </summary>
        public long Id 
        { 
            get
            {
                return this._id;
            }
            set
            {
                SetField(ref this._id, value, () => this.Id);
            }
        }
        /// <summary>
        /// Gets or sets the concept id
        /// </summary>
        public long ConceptId 
        { 
            get
            {
                return this._conceptId;
            }

            set
            {
                SetField(ref this._conceptId, value, () => this.ConceptId);
            }
        }
        /// <summary>
        /// Gets or sets the term text
        /// </summary>
        public string Text 
        { 
            get
            {
                return this._text;
            }

            set
            {
                SetField(ref this._text, value, () => this.Text);
            }
        }
        /// <summary>
        /// Gets or set sthe language id
        /// </summary>
        public long Language 
        {
            get
            {
                return this._language;
            }
            set
            {
                SetField(ref this._language, value, () => this.Language);
            }
        }
        /// <summary>
        /// Gets or sets whether the term is the default in the concept
        /// </summary>
        public bool DefaultTerm 
        {
            get
            {
                return this._defaultTerm;
            }
            set
            {
                SetField(ref this._defaultTerm, value, () => this.DefaultTerm);
            }
        }
        /// <summary>
        /// Gets or sets the user who created the term
        /// </summary>
        public long Creator 
        {
            get
            {
                return this._creator;
            }
            set
            {
                SetField(ref this._creator, value, () => this.Creator);
            }
        }
        /// <summary>
        /// Gets or sets the user who last modified the term
        /// </summary>
        public long? Modifier 
        {
            get
            {
                return this._modifier;
            }
            set
            {
                SetField(ref this._modifier, value, () => this.Modifier);
            }
        }
        /// <summary>
        /// Gets or sets the user who confirmed the term
        /// </summary>
        public long? Reviewer 
        {
            get
            {
                return this._reviewer;
            }
            set
            {
                SetField(ref this._reviewer, value, () => this.Reviewer);
            }
        }
        /// <summary>
        /// Gets or sets the creation time for the term in Local Time
        /// </summary>
        public DateTime Created 
        {
            get
            {
                // Nothing local is stored, so Created and CreatedUtc always describe the same
                // instant.
                return CreatedUtc.ToLocalTime();
            }
            set
            {
                // ToUniversalTime shifts values of Kind Local or Unspecified and leaves Kind Utc
                // untouched, so a UTC value passed here is stored unchanged.
                this.CreatedUtc = value.ToUniversalTime();
            }
        }
        /// <summary>
        /// Gets or sets the creation time in UTC
        /// </summary>
        public DateTime CreatedUtc 
        {
            get
            {
                return this._createdUtc;
            }
            set
            {
                SetField(ref this._createdUtc, value, () => this.CreatedUtc);
            }
        }
        /// <summary>
        /// gets or sets the time of the last modification in Local Time
        /// </summary>
        public DateTime? Modified 
        {
            get { return ModifiedUtc.HasValue ? ModifiedUtc.Value.ToLocalTime() : default(DateTime?); }
            set { ModifiedUtc = (value.HasValue) ? value.Value.ToUniversalTime() : default(DateTime?); } 
        }
        /// <summary>
        /// gets or sets the time of the last modification in UTC
        /// </summary>
        public DateTime? ModifiedUtc 
        { 
            get
            {
                return this._modifiedUtc;
            }
            set
            {
                SetField(ref this._modifiedUtc, value, () => this.ModifiedUtc);
            }
        }
        /// <summary>
        /// gets or sets the time of the review marking in Local Time
        /// </summary>
        public DateTime? Reviewed 
        { 
            get { return ReviewedUtc.HasValue ? ReviewedUtc.Value.ToLocalTime() : default(DateTime?); } 
            set { ReviewedUtc = (value.HasValue) ? value.Value.ToUniversalTime() : default(DateTime?); }
        }
        /// <summary>
        /// gets or sets the time of the review marking in UTC
        /// </summary>
        public DateTime? ReviewedUtc 
        { 
            get
            {
                return this._reviewedUtc;
            }
            set
            {
                SetField(ref this._reviewedUtc, value, () => this.ReviewedUtc);
            }
        }
        /// <summary>
        /// gets whether the content of this term was explicitly confirmed by a reviewer
        /// </summary>
        public bool AcceptedByReviewer 
        { 
            get 
            {
                // Only the review date counts, so a term with a Reviewer but no Reviewed date is
                // not accepted.
                return Reviewed.HasValue; 
            } 
        }
        /// <summary>
        /// gets or sets the origin of the terms entry
        /// </summary>
        public TerminologyEntrySource Source 
        { 
            get
            {
                return this._source;
            }
            set
            {
                SetField(ref this._source, value, () => this.Source);
            }
        }
        /// <summary>
        /// gets or sets the code of the terms language
        /// </summary>
        public string LanguageCode 
        { 
            get
            {
                return this._languageCode;
            }
            set
            {
                SetField(ref this._languageCode, value, () => this.LanguageCode);
            }
        }
        /// <summary>
        /// gets or sets a statement how to use this term
        /// </summary>
        public string Usage 
        { 
            get
            {
                return this._usage;
            }
            set
            {
                SetField(ref this._usage, value, () => this.Usage);
            }
        }
        /// <summary>
        /// gets or sets a notes to this term
        /// </summary>
        public string Notes 
        { 
            get
            {
                return this._notes;
            }
            set
            {
                SetField(ref this._notes, value, () => this.Notes);
            }
        }
        /// <summary>
        /// gets or sets a statement about the context of using this term
        /// </summary>
        public string Context 
        { 
            get
            {
                return this._context;
            }
            set
            {
                SetField(ref this._context, value, () => this.Context);
            }
        }
        /// <summary>
        /// gets or sets an abbreviated version of this term
        /// </summary>
        public string Abbreviation 
        {
            get
            {
                return this._abbreviation;
            }
            set
            {
                SetField(ref this._abbreviation, value, () => this.Abbreviation);
            }
        }
        /// <summary>
        /// sets or gets whether this term is prohibited to use
        /// </summary>
        public bool Prohibited 
        { 
            get
            {
                return this._prohibited;
            }
            set
            {
                SetField(ref this._prohibited, value, () => this.Prohibited);
            }
        }
        /// <summary>
        /// gets or sets the full name of the user who lasted modified the term
        /// </summary>
        public string ModifierName 
        { 
            get
            {
                return this._modifierName;
            }
            set
            {
                SetField(ref this._modifierName, value, () => this.ModifierName);
            }
        }
        /// <summary>
        /// gets or sets the full name of the user who created the term
        /// </summary>
        public string CreatorName 
        { 
            get
            {
                return this._creatorName;
            }
            set
            {
                SetField(ref this._creatorName, value, () => this.CreatorName);
            }
        }
        /// <summary>
        /// gets or sets the full name of the user who reviewed the term
        /// </summary>
        public string ReviewerName 
        { 
            get
            {
                return this._reviewerName;
            }
            set
            {
                SetField(ref this._reviewerName, value, () => this.ReviewerName);
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Initialize a default instance
        /// </summary>
        public TerminologyTerm()
        {

        }
        /// <summary>
        /// Initialize an instance and load teh given DataRow
        /// </summary>
        /// <param name="drTerm"></param>
        public TerminologyTerm(System.Data.DataRow drTerm)
            :this()
        {
            // The default constructor runs first, then the row overwrites every field it loads.
            LoadDataRow(drTerm);
        }
        #endregion

        /// <summary>
        /// Load a data row into the current instance
        /// </summary>
        /// <param name="drTerm">The datarow in question</param>
        public virtual void LoadDataRow(DataRow drTerm)
        {
            // These casts unbox, so TID, TCID, TLANGID and TCREATOR must be Int64 and non-null. An
            // Int32 column or DBNull throws InvalidCastException and leaves the instance partly
            // loaded, with earlier assignments already applied.
            Id = (long)drTerm["TID"];
            // DBNull text loads as an empty string rather than null, and the same holds for the
            // note columns below.
            Text = drTerm["TTEXT"].ToString();
            ConceptId = (long)drTerm["TCID"];
            Language = (long)drTerm["TLANGID"];
            Creator = (long)drTerm["TCREATOR"];
            // Going through the local setter runs ToUniversalTime, so an Unspecified TCREATED is
            // taken as local time: at UTC+2, 10:00 becomes CreatedUtc 08:00. TMODIFIED and
            // TICREVIEWED below follow the same rule.
            Created = (DateTime)drTerm["TCREATED"];
            // Names are stored as "last first", so TCREATORLNAME "A" and TCREATORFNAME "B" give "A
            // B".
            CreatorName = drTerm["TCREATORLNAME"] + " " + drTerm["TCREATORFNAME"];
            Modifier = (System.DBNull.Value.Equals(drTerm["TMODIFIER"])) ? default(long?) : (long)drTerm["TMODIFIER"];
            Modified = (System.DBNull.Value.Equals(drTerm["TMODIFIED"])) ? default(DateTime?) : (DateTime)drTerm["TMODIFIED"];
            // The name columns are read only when a modifier exists. Otherwise ModifierName is not
            // assigned and keeps its prior value, which is null on a new instance.
            if (Modifier.HasValue)
                ModifierName = drTerm["TMODIFIERLNAME"] + " " + drTerm["TMODIFIERFNAME"];
            Reviewer = (System.DBNull.Value.Equals(drTerm["TICREVIEWER"])) ? default(long?) : (long)drTerm["TICREVIEWER"];
            Reviewed = (System.DBNull.Value.Equals(drTerm["TICREVIEWED"])) ? default(DateTime?) : (DateTime)drTerm["TICREVIEWED"];
            // The reviewer name follows the same rule as the modifier name.
            if (Reviewer.HasValue)
                ReviewerName = drTerm["TICREVIEWERLNAME"] + " " + drTerm["TICREVIEWERFNAME"];
            // TORIGIN is unboxed as Int64 before the enum cast, and the number is not checked
            // against the defined TerminologyEntrySource members.
            Source = (TerminologyEntrySource)((long)drTerm["TORIGIN"]);
            LanguageCode = drTerm["TLANGCODE"].ToString();
            // Unlike the id columns, TDEFAULT must be a boxed Int32, and any nonzero value marks
            // the concept's default term.
            DefaultTerm = (int)(drTerm["TDEFAULT"]) != 0;
            Usage = drTerm["TUSAGE"].ToString();
            Notes = drTerm["TNOTES"].ToString();
            Context = drTerm["TCONTEXT"].ToString();
            Abbreviation = drTerm["TSHORT"].ToString();
            // PROHIBITED is optional in the row's table, so result sets without it load every term
            // as allowed.
            if (drTerm.Table.Columns.Contains("PROHIBITED"))
                Prohibited = (int)drTerm["PROHIBITED"] != 0;
            else
                Prohibited = false;
            // This is cleared after the last assignment, so a freshly loaded term reports no
            // changes. Any assignment moved below this line would run after the reset.
            IsChanged = false;
        }

        /// <summary>
        /// Gets a string presenting the term's content
        /// </summary>
        /// <returns>Id - Text, LanguageCode</returns>
        public override string ToString()
        {
            // Id 42, Text "house" and LanguageCode "en" give "42 - house, en", and a null Text
            // leaves "42 - , en".
            return string.Format("{0} - {1}, {2}", Id, Text, LanguageCode);
        }
    }
}
