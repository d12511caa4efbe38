/*
 * Holds one translation-memory segment and fills it from a database row. LoadDataRow copies the
 * row's columns into the properties. Given a row, both constructors end in the same state. The
 * parameterless one leaves every field at its default, for callers that set properties themselves.
 * The modification time is kept only in UTC, and Modified converts it to and from local time on
 * each access.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    #region TranslationMemorySegment

    [Serializable]
    public class TranslationMemorySegment
    {
        #region Properties

        private long id;
        public long Id{get{return id;} set{id=value;}}

        private long groupId;
        public long GroupId{get{return groupId;} set{groupId=value;}}

        private string text;
        public string Text{get{return text;} set{text=value;}}

        private long languageId;
        public long LanguageId{get{return languageId;} set{languageId=value;}}

        private string languageShort;
        public string LanguageShort{get{return languageShort;} set{languageShort=value;}}

        private long modifierId;
        public long ModifierId{get{return modifierId;} set{modifierId=value;}}

        private string modifierName;
        public string ModifierName{get{return modifierName;} set{modifierName=value;}}

        private DateTime modifiedUtc;
        public DateTime ModifiedUtc{ get{return modifiedUtc;} set { modifiedUtc=value;}}

        /// <summary>
        /// Local-time view over ModifiedUtc with no field of its own, so setting either property
        /// changes what both return.
        /// </summary>
        public DateTime Modified
        {
            get{ return ModifiedUtc.ToLocalTime();}
            set { ModifiedUtc=value.ToUniversalTime();}
        }

        private long fileId;
        public long FileId{get{return fileId;} set{fileId=value;}}

        private string fileName;
        public string FileName{get{return fileName;} set{fileName=value;}}

        private SegmentState state;
        public SegmentState State{get{return state;} set{state=value;}}


        #endregion Properties

        public TranslationMemorySegment()
        {
        }

        public TranslationMemorySegment(System.Data.DataRow drSegment)
        {
            LoadDataRow(drSegment);
        }

        public void LoadDataRow(System.Data.DataRow drSegment)
        {
            // The direct casts require these columns to hold non-null Int64 values. A DBNull or an
            // Int32 column throws InvalidCastException instead of falling back to a default.
            Id=(long)drSegment["SEGID"];
            GroupId=(long)drSegment["SEGSEG"];
            
            State=SegmentHelper.DBStateToSegmentState((long)drSegment["STATE"]);
            LanguageId=(long)drSegment["LANGID"];
            LanguageShort=drSegment["LANGSHORT"].ToString();
            
            // Assigned through Modified, so the database value is treated as local time and stored
            // as UTC. ToUniversalTime assumes a DateTime of Kind Unspecified is local.
            Modified = (DateTime)drSegment["MODIFIED"];
            ModifierId=(long)drSegment["MODIFIER"];
            // String concatenation calls ToString on each column, so a DBNull part becomes an
            // empty string and the joining space remains. For example, a row with only a last name
            // yields that name plus a trailing space.
            ModifierName=drSegment["MODIFEIRLNAME"] + " " + drSegment["MODIFERFNAME"];
            Text=drSegment["TXT"].ToString();
        }
    }


    #endregion
}
