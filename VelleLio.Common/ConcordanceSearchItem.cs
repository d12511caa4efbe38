/*
 * Turns one row of a concordance search result into a source/target text pair with a rank. The
 * row's column names depend on the kind of database searched. The database type picks which id and
 * name columns are read, so the caller must pass the type that matches how the row was produced.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
	[Serializable]
   public class ConcordanceSearchItem
   {
      public string SourceText { get; set; }
      public string TargetText { get; set; }
      public int Rank { get; set; }
      public DatabaseType DatabaseType { get; set; }
      public long? DatabaseId { get; set; }
      public string DatabaseName { get; set; }

      public ConcordanceSearchItem()
      {
      }

      /// <summary>
      /// Chains to the empty constructor and then fills every field from the row.
      /// </summary>
      public ConcordanceSearchItem(DataRow drItem, DatabaseType databaseType)
         : this()
      {
         LoadDataRow(drItem, databaseType);
      }

      public void LoadDataRow(DataRow drItem, DatabaseType databaseType)
      {
         DatabaseType = databaseType;
         SourceText = drItem["TEXTSRC"].ToString();
         TargetText = drItem["TEXTTRG"].ToString();
         // The direct cast needs the RANK column to hold a boxed Int32; any other numeric type
         // throws.
         Rank = (int)drItem["RANK"];
         // Project TM and glossary rows carry PID/PNAME, while translation memory and terminology
         // rows carry TMID/TMNAME; for any other type, DatabaseId and DatabaseName keep their
         // earlier values.
         switch (databaseType)
         {
            case DatabaseType.ProjectTM:
            case DatabaseType.ProjectGlossary:
               // A DBNull id becomes null instead of throwing on the cast.
               DatabaseId = DBNull.Value.Equals(drItem["PID"]) ? (long?)null : (long)drItem["PID"];
               DatabaseName = drItem["PNAME"].ToString();
               break;
            case DatabaseType.TranslationMemory:
            case DatabaseType.TerminologyRepository:
               DatabaseId = DBNull.Value.Equals(drItem["TMID"]) ? (long?)null : (long)drItem["TMID"];
               DatabaseName = drItem["TMNAME"].ToString();
               break;
         }
      }

      /// <summary>
      /// Swaps the two texts in place; calling it twice restores the original order.
      /// </summary>
      public void SwitchSourceAndTarget()
      {
         string sText = SourceText;
         SourceText = TargetText;
         TargetText = sText;
      }

      public override string ToString()
      {
         // For example, source "house" with rank 95 gives "house, Rank: 95".
         return string.Format("{0}, Rank: {1}", SourceText, Rank);
      }

   }
}
