/*
 * Carries the summary data of one project for a web user: sender firm, schedule, work-step flags,
 * progress, language pair and glossary settings. Start and end dates are stored only in UTC.
 * StartDate and EndDate convert to local time on read and back to UTC on write. The constructor
 * sets the four work-step flags to false, which matches their default values.
 */
using System;


namespace VelleLio.Common
{
    [Serializable]
    public class WebUserProject
    {
        #region properties

        private long id;
        public long Id{get{return id;} set{id=value;}}

        private string name;
        public string Name{get{return name;} set{name=value;}}

        
        //Firma zu der der Projektersteller gehört
        private long senderId;
        public long SenderId{get{return senderId;} set{senderId=value;}}

        private string senderName;
        public string SenderName{get{return senderName;} set{senderName=value;}}

        #region StartDate

        /// <summary>
        /// Because the field is not nullable, an unset start date stays at DateTime.MinValue.
        /// </summary>
        DateTime startDateUtc;
        public DateTime StartDateUtc
        {
            
            get { return startDateUtc; }
            set { startDateUtc = value; }
        }
        /// <summary>
        /// ToUniversalTime treats a value of Kind Unspecified as local time. For example, 10:00 set
        /// at a UTC+2 offset is stored as 08:00 UTC and read back as 10:00.
        /// </summary>
        public DateTime StartDate
        {
           
            get { return StartDateUtc.ToLocalTime(); }
            set { StartDateUtc= value.ToUniversalTime(); }
        }
        
        #endregion

        #region EndDate
        DateTime endDateUtc;
        public DateTime EndDateUtc
        {
           
            get { return endDateUtc; }
            set { endDateUtc = value; }
        }
        /// <summary>
        /// Uses the same conversion as StartDate. Nothing here enforces any order between the start
        /// and end dates.
        /// </summary>
        public DateTime EndDate
        {
           
            get { return EndDateUtc.ToLocalTime(); }
            set { EndDateUtc= value.ToUniversalTime(); }
        }
        
        #endregion



        private bool hasTranslation;
        public bool HasTranslation{get{return hasTranslation;} set{hasTranslation=value;}}

        private bool hasProofreading;
        public bool HasProofreading{get{return hasProofreading;} set{hasProofreading=value;}}

        private bool hasInCountryReview;
        public bool HasInCountryReview{get{return hasInCountryReview;} set{hasInCountryReview=value;}}

        private bool hasNativeCheck;
        public bool HasNativeCheck{get{return hasNativeCheck;} set{hasNativeCheck=value;}}

        /// <summary>
        /// No range check is made, so any int is stored as given.
        /// </summary>
        private int progress;
        public int Progress{get{return progress;} set{progress=value;}}
        
        #region Language

        //source language
        private long sourceLanguageId;
        public long SourceLanguageId { get { return sourceLanguageId; } set { sourceLanguageId = value; } }
        
        //target language
        private long targetLanguageId;
        public long TargetLanguageId { get { return targetLanguageId; } set { targetLanguageId = value; } }
        
        private string sourceLanguageCode;
        public string SourceLanguageCode { get { return sourceLanguageCode; } set { sourceLanguageCode = value; } }

        private string targetLanguageCode;
        public string TargetLanguageCode { get { return targetLanguageCode; } set { targetLanguageCode = value; } }

        #endregion Language

        #region GlossaryPackage
        
        /// <summary>
        /// Nullable, so a missing package id can be told apart from an id of 0.
        /// </summary>
        private long? glossaryPackageId;
        public long? GlossaryPackageId { get { return glossaryPackageId; } set { glossaryPackageId = value; } }

        private bool webEditable;
        public bool WebEditable { get { return webEditable; } set { webEditable = value; } }

        #endregion

        #endregion properties

        public WebUserProject()
        {
            HasInCountryReview = false;
            HasNativeCheck = false;
            HasProofreading = false;
            HasTranslation = false;
        }

        /// <summary>
        /// Formats the project as its id and name, for example "7 - Manual".
        /// </summary>
        public override String ToString()
        {
            return String.Format("{0} - {1}", Id, Name);
        }
    }
}
