/*
 * Serializable client note loaded from a database row, with the modification time kept in UTC
 * behind a local-time property. Texts wraps the single Text value in a list of
 * DirectClientNoteText items, for consumers that expect a collection.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VelleLio.Common
{
   [Serializable]
   public class DirectClientNote
   {
      public long? Id { get; set; }
      public string Title { get; set; }
      public string Text { get; set; }
      public DateTime ModifiedUtc { get; set; }
      /// <summary>
      /// The local value read from the row is converted to UTC on assignment and converted back on
      /// each read.
      /// </summary>
      public DateTime Modified { get { return ModifiedUtc.ToLocalTime(); } set { ModifiedUtc = value.ToUniversalTime(); } }
      public long ModifierId { get; set; }
      public string ModifierName { get; set; }

      /// <summary>
      /// A new one-item list is built on every get, so changes to the returned list or its items do
      /// not reach Text.
      /// </summary>
      public List<DirectClientNoteText> Texts { get { return new List<DirectClientNoteText> {new DirectClientNoteText {Text = Text}};}}

      public DirectClientNote()
      {
      }

      public DirectClientNote(DataRow drNote)
         : this()
      {
         LoadDataRow(drNote);
      }


      public void LoadDataRow(DataRow drNote)
      {
         // After loading, Id is never null; the id column must hold a boxed Int64.
         Id = (long) drNote["MCNID"];
         Title = drNote["MCNTOPIC"].ToString();
         Text = drNote["MCNTXT"].ToString();
         ModifierId = (long) drNote["UID"];
         // The name is formed last name first, with a space between.
         ModifierName = drNote["ULNAME"] + " " + drNote["UFNAME"];
         Modified = (DateTime)drNote["MODIFIED"];
      }

      public override string ToString()
      {
         return string.Format("({0}) - {1}", Id, Title);
      }

   }

   public class DirectClientNoteText
   {
      public string Text { get; set; }

      public DirectClientNoteText()
      {
      }
   }
}
