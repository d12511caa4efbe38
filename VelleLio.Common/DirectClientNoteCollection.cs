/*
 * A bindable list of direct-client notes, one per DataTable row.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using VelleLio.Common;

namespace VelleLio.Common
{
	[Serializable]
	public class DirectClientNoteCollection : System.ComponentModel.BindingList<DirectClientNote>
	{
		public DirectClientNoteCollection()
			: base()
		{
		}

		public DirectClientNoteCollection(DataTable dtNotes) : this() { this.LoadDataTable(dtNotes); }

		/// <summary>
		/// Does not clear first, so calling it on a filled list appends, and loading the same table
		/// twice duplicates notes.
		/// </summary>
		public void LoadDataTable(DataTable dtNotes)
		{
			foreach (DataRow rNote in dtNotes.Rows)
			{
				this.Add(new DirectClientNote(rNote));
			}
		}
	}
}
