/*
 * Holds one offer template's id, name, language and default flag. The fields are filled either by
 * the DataRow constructor or, after the default constructor, one property at a time.
 */
using System.Data;

namespace VelleLio.Common
{
    [System.Serializable]
    public class OfferTemplate
	{
        public long? Id { get; set; }
        public string Name { get; set; }
        public long Language { get; set; }
        public string LanguageName { get; set; }
        public string LanguageShort { get; set; }
        public bool IsDefault { get; set; }

        public OfferTemplate()
        {
            IsDefault = false;
        }

        public OfferTemplate(DataRow drTemplate)
        {
            LoadDataRow(drTemplate);
        }

        public virtual void LoadDataRow(DataRow dr)
        {
            // Each cast unboxes exactly, so the columns must hold long and int values. A DBNull in
            // any cast column throws InvalidCastException.
            Id = (long?)dr["OFFTMPLT"];
            Name = dr["NAME"].ToString();
            Language = (long)dr["LANGUAGE"];
            LanguageName = dr["LANGUAGE_NAME"].ToString();
            LanguageShort = dr["LANGUAGE_CODE"].ToString();
            IsDefault = (int)dr["ISDEFAULT"] != 0;
        }

        public override string ToString()
        {
            // With Id 7, Name Standard and code EN this gives "7 - Standard (EN)". A null Id
            // leaves the text before the dash empty.
            return string.Format("{0} - {1} ({2})", Id, Name, LanguageShort);
        }
    }
}
