/*
 * Extends the template with the headings, captions and footer texts of an offer document, plus a
 * list of scope items. The DataRow constructor first runs the default constructor so ScopeItems
 * exists. It then sets Id from its argument and calls the overridden LoadDataRow, which fills
 * every text from fixed column names. All captions stay strings, and no value in the row is parsed
 * here.
 */
using System.Collections.Generic;
using System.Data;

namespace VelleLio.Common
{
    [System.Serializable]
    public class OfferTemplateDetails : OfferTemplate
    {
        /// <summary>
        /// Public field rather than a property. Either constructor starts it empty and LoadDataRow
        /// never fills it, so callers add the items themselves.
        /// </summary>
        public List<OfferScopeItem> ScopeItems;

        #region constructor
        public OfferTemplateDetails()
        {
            ScopeItems = new List<OfferScopeItem>();
        }
        /// <summary>
        /// Takes the id separately because the override never reads the template id column.
        /// Chaining to this() keeps ScopeItems non-null before loading.
        /// </summary>
        public OfferTemplateDetails(long templateId, DataRow dr) : this()
        {
            Id = templateId;
            LoadDataRow(dr);
        }
        #endregion

        #region database functions
		/// <summary>
		/// Replaces the base load instead of calling it, so Id keeps the value it already had. The
		/// five base fields are repeated here with the same casts, so the same exceptions apply for
		/// nulls or other column types.
		/// </summary>
		public override void LoadDataRow(DataRow dr)
		{
			Name = dr["NAME"].ToString();
			Language = (long)dr["LANGUAGE"];
			LanguageName = dr["LANGUAGE_NAME"].ToString();
	        LanguageShort = dr["LANGUAGE_CODE"].ToString();
			IsDefault = (int)dr["ISDEFAULT"] != 0;

			// From here on each column goes through ToString, so a DBNull value becomes an empty
			// string instead of throwing. A column missing from the row still throws
			// ArgumentException.
			HeaderLine1 = dr["TITLE"].ToString();
			HeaderLine2 = dr["SUBTITLE"].ToString();
			Date = dr["ODATE"].ToString();
			Issuer = dr["ISSUER"].ToString();
			ContactPerson = dr["CONTACTPERSON"].ToString();
			ProjectManager = dr["PROJECTMANAER"].ToString();
			ProjectName = dr["PROJECT"].ToString();
			SourceLanguage = dr["SRCLANG"].ToString();
			TargetLanguage = dr["TRGLANG"].ToString();
			Confidential = dr["CONFIDENTIAL"].ToString();

			// The payment date column goes into Payment and the payment info column into TaxInfo.
			Payment = dr["PAYMENTDATE"].ToString();
			TaxInfo = dr["PAYMENTINFO"].ToString();
			ScopeHeader = dr["ITEMSHEADER"].ToString();
			CostHeader = dr["COSTHEADER"].ToString();

			// Word count, word price and the cost columns are kept as text here, not as numbers.
			CostService = dr["SERVICEHEADER"].ToString();
			CostMatch = dr["MATCHHEADER"].ToString();
			CostWords = dr["WORDCNT"].ToString();
			CostWordPrice = dr["WORDPRICE"].ToString();
			CostDiscount = dr["DISCOUNT"].ToString();
			CostLineTotal = dr["PRICE"].ToString();
			CostTraslationTotal = dr["TRANSLATIONCOST"].ToString();
			CostProofreadingTotal = dr["REVIEWCOST"].ToString();
			CostProjectTotal = dr["PROJECTCOST"].ToString();
			CostTranslation = dr["TRANSLATION"].ToString();
			CostProofreading = dr["REVIEW"].ToString();
			CostProjectManagement = dr["MANAMENTCOST"].ToString();
			AnalysisRepetition = dr["REPETITION"].ToString();
			AnalysisContext = dr["CONTEXTMATCH"].ToString();
			Analysis100Match = dr["MATCH100"].ToString();
			AnalysisNoMatch = dr["NOMATCH"].ToString();
			Slogan = dr["SLOGAN"].ToString();

			FooterLeftTop = dr["FOOTERLT"].ToString();
			FooterLeftBottom = dr["FOOTERLB"].ToString();
			FooterCenterTop = dr["FOOTERCT"].ToString();
			FooterCenterBottom = dr["FOOTERCB"].ToString();
			FooterRightTop = dr["FFOTERRT"].ToString();
			FooterRightBottom = dr["FOOTERRB"].ToString();
		}
		#endregion

		#region properties
		/// <summary>
		/// Plain auto-properties with no checks or trimming, so each holds whatever LoadDataRow or
		/// a caller assigned last.
		/// </summary>
		public string HeaderLine1 { get; set; }

        public string HeaderLine2 { get; set; }

        public string Date { get; set; }

        public string Issuer { get; set; }

        public string ContactPerson { get; set; }

        public string ProjectManager { get; set; }

        public string ProjectName { get; set; }

        public string SourceLanguage { get; set; }

        public string TargetLanguage { get; set; }

        public string Payment { get; set; }

        public string Confidential { get; set; }

        public string TaxInfo { get; set; }

        public string ScopeHeader { get; set; }

        public string CostHeader { get; set; }

        public string CostService { get; set; }

        public string CostMatch { get; set; }

        public string CostWords { get; set; }

        public string CostWordPrice { get; set; }

        public string CostDiscount { get; set; }

        public string CostLineTotal { get; set; }

        public string CostTraslationTotal { get; set; }

        public string CostProofreadingTotal { get; set; }

        public string CostProjectTotal { get; set; }

        public string CostTranslation { get; set; }

        public string CostProofreading { get; set; }
                
		public string CostProjectManagement{ get; set; }
		
		public string AnalysisRepetition { get; set; }
        
		public string AnalysisContext { get; set; }
        
		public string Analysis100Match { get; set; }
        
		public string AnalysisNoMatch { get; set; }
        
		public string Slogan { get; set; }

        public string FooterLeftTop { get; set; }

        public string FooterLeftBottom { get; set; }

        public string FooterCenterTop { get; set; }

        public string FooterCenterBottom { get; set; }

        public string FooterRightTop { get; set; }

        public string FooterRightBottom { get; set; }

        #endregion
    }
}
