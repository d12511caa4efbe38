using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// Stellt ein Segment eines Glossars dar.
    /// </summary>
    [Serializable]
    public class GlossarySegment
    {
        /// <summary>
        /// The class is marked Serializable, so these field names and types make up its serialized
        /// form. Renaming a field changes what existing serialized data maps to.
        /// </summary>
        private long id;
        private string sourceText;
        private string targetText;
        private SegmentState state;
        private long? modifier;
        private DateTime? stateChangeTime;
        private string modifierName;
        private ExternalReviewState externalReviewState;
        private long? reviewer;
        private DateTime? reviewTime;
        private string reviewerName;

        /// <summary>
        /// Gibt oder setzt den eindeutigen Schlüssel des Segments.
        /// </summary>
        public long Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gibt oder setzt den original Text.
        /// </summary>
        public string SourceText
        {
            get { return this.sourceText; }
            set { this.sourceText = value; }
        }

        /// <summary>
        /// Gibt oder setzt den bearbeiteten Text.
        /// </summary>
        public string TargetText
        {
            get { return this.targetText; }
            set { this.targetText = value; }
        }

        /// <summary>
        /// Gibt oder setzt den Status der Bearbeitung des Segments.
        /// </summary>
        public SegmentState State
        {
            get { return this.state; }
            set { this.state = value; }
        }

        /// <summary>
        /// Gibt oder setzt den Schlüssel des Bearbeiters des Segments.
        /// </summary>
        public long? ModifierId
        {
            get { return this.modifier; }
            set { this.modifier = value; }
        }

        /// <summary>
        /// Gibt oder setzt die Änderungszeit eines Segments In UTC.
        /// </summary>
        public DateTime? ModifiedUtc
        {
            get { return this.stateChangeTime; }
            set { this.stateChangeTime = value; }
        }

        /// <summary>
        /// Gibt oder setzt die lokale Änderungszeit.
        /// </summary>
        public DateTime? Modified
        {
            // The local view is computed on every read and never stored, so a change of the
            // machine's time zone changes Modified but not ModifiedUtc. Null stays null.
            get { return this.ModifiedUtc.HasValue ? (DateTime?)this.ModifiedUtc.Value.ToLocalTime() : null; }
            // A value of Kind Local or Unspecified is converted from local time to UTC, and a
            // value of Kind Utc is kept as is. At UTC+2, 14:00 local is stored as 12:00.
            set { if (!value.HasValue) this.ModifiedUtc = null; else this.ModifiedUtc = value.Value.ToUniversalTime(); }
        }

        /// <summary>
        /// Gibt oder setzt den Namen des Bearbeiters des Segments.
        /// </summary>
        public string ModifierName
        {
            get { return this.modifierName; }
            set { this.modifierName = value; }
        }

        /// <summary>
        /// Gibt oder setzt den Status der Bewertung eines Segments durch einen Kunden.
        /// </summary>
        public ExternalReviewState ICReviewState
        {
            get { return this.externalReviewState; }
            set { this.externalReviewState = value; }
        }
        /// <summary>
        /// Gibt oder setzt den Schlüssel des Reviewers des Segments.
        /// </summary>
        public long? ICReviewerId
        {
            get { return this.reviewer; }
            set { this.reviewer = value; }
        }

        /// <summary>
        /// Gibt oder setzt die Reviewzeit eines Segments in UTC.
        /// </summary>
        public DateTime? ICReviewedUtc
        {
            get { return this.reviewTime; }
            set { this.reviewTime = value; }
        }

        /// <summary>
        /// Gibt oder setzt die lokale Reviewzeit.
        /// </summary>
        public DateTime? ICReviewed
        {
            get { return this.ICReviewedUtc.HasValue ? (DateTime?)this.ICReviewedUtc.Value.ToLocalTime() : null; }
            set { if (!value.HasValue) this.ICReviewedUtc = null; else this.ICReviewedUtc = value.Value.ToUniversalTime(); }
        }

        /// <summary>
        /// Gibt oder setzt den Namen des Reviewers des Segments.
        /// </summary>
        public string ICReviewerName
        {
            get { return this.reviewerName; }
            set { this.reviewerName = value; }
        }

        /// <summary>
        /// Erzeugt eine neue Instanz von GlossarySegment.
        /// </summary>
        public GlossarySegment()
        {
        }

        /// <summary>
        /// Erzeugt eine neue Instanz von GlossarySegment. Dabei werden die notwendigen Daten aus einem DataRow gefüllt.
        /// </summary>
        /// <param name="drSegment">Die Datenzeile mit den Informationen für dieses Objekt.</param>
        public GlossarySegment(DataRow drSegment)
        {
            // This calls a virtual method. A subclass that chains to this constructor would have
            // its override run before its own constructor body.
            this.LoadDataRow(drSegment);
        }

        /// <summary>
        /// Lädt die Eigenschaften aus einer DataRow.
        /// Die DataRow muss folgende Spalten besitzen:
        /// ID, TEXTSRC, TEXTTRG, TSTATE, TRANSLATOR, TRANSLATORLNAME, TRANSLATORFNAME, TRANSTIME,
        /// ICREVSTATE, ICREVIEWER, ICREVIEWERLNAME, ICREVIEWERFNAME, ICREVTIME
        /// </summary>
        /// <param name="drSegment">Die DataRow mit den angeforderten Spalten</param>
        public virtual void LoadDataRow(DataRow drSegment)
        {
            // Direct unboxing needs exact column types: ID Int64, TSTATE and ICREVSTATE Int32,
            // TRANSTIME and ICREVTIME DateTime. Another type or DBNull throws
            // InvalidCastException. ToString turns a DBNull text into "".
            this.Id = (long)drSegment["ID"];
            this.SourceText = drSegment["TEXTSRC"].ToString();
            this.TargetText = drSegment["TEXTTRG"].ToString();
            // A TSTATE outside 0 to 3 matches no case and leaves State unchanged, which is the
            // enum default on a new instance.
            switch ((int)drSegment["TSTATE"])
            {
                case Constants.SegmentState_Translated:
                    this.State = SegmentState.Translated;
                    break;
                case Constants.SegmentState_Reviewed:
                    this.State = SegmentState.Proofread;
                    break;
                case Constants.SegmentState_NotTranslated:
                    this.State = SegmentState.NotTranslated;
                    break;
                case Constants.SegmentState_Pretranslated:
                    this.State = SegmentState.Pretranslated;
                    break;
            }

            // Only TRANSLATOR is checked for DBNull. When it is set, TRANSTIME must hold a
            // DateTime as well.
            if (!DBNull.Value.Equals(drSegment["TRANSLATOR"]))
            {
                this.ModifierId = (long)drSegment["TRANSLATOR"];
                // The name is built as last name, a space, then first name, e.g. "Last First".
                this.ModifierName = drSegment["TRANSLATORLNAME"].ToString() + " " + drSegment["TRANSLATORFNAME"].ToString();
                // This goes through the local setter, so TRANSTIME is read as local time unless
                // its Kind is Utc.
                this.Modified = (DateTime)drSegment["TRANSTIME"];
            }
            else
            {
                this.ModifierId = null;
                this.ModifiedUtc = null;
                // With no translator the name is an empty string, not null.
                this.ModifierName = "";
            }
            if (!DBNull.Value.Equals(drSegment["ICREVIEWER"]))
            {
                this.ICReviewerId = (long)drSegment["ICREVIEWER"];
                this.ICReviewerName = drSegment["ICREVIEWERLNAME"].ToString() + " " + drSegment["ICREVIEWERFNAME"].ToString();
                this.ICReviewed = (DateTime)drSegment["ICREVTIME"];
            }
            else
            {
                this.ICReviewerId = null;
                this.ICReviewedUtc = null;
                this.ICReviewerName = "";
            }
            // This follows the same rule as TSTATE: a value outside 0 to 2 leaves ICReviewState
            // unchanged. The column must hold an Int32 even when ICREVIEWER is DBNull.
            switch ((int)drSegment["ICREVSTATE"])
            {
                case Constants.SegmentStateExternalReview_NotReviewed:
                    this.ICReviewState = ExternalReviewState.NotReviewed;
                    break;
                case Constants.SegmentStateExternalReview_Accepted:
                    this.ICReviewState = ExternalReviewState.Accepted;
                    break;
                case Constants.SegmentStateExternalReview_Rejected:
                    this.ICReviewState = ExternalReviewState.Rejected;
                    break;
            }
        }
        /// <summary>
        /// Gibt einen String zurück, der das Objekt repräsentiert.
        /// </summary>
        /// <returns>String, der das Objekt repräsentiert.</returns>
        public override string ToString()
        {
            // Produces, for example, "17 - source -> target, (Accepted)".
            return String.Format("{0} - {1} -> {2}, ({3})", Id, SourceText, TargetText, ICReviewState);
        }
    }
}
