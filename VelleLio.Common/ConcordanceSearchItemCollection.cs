/*
 * A bindable list of concordance search results built from the rows of a DataTable, each row
 * turned into an item according to the given database type.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using VelleLio.Common;

namespace VelleLio.Common
{
	[Serializable]
	public class ConcordanceSearchItemCollection : System.ComponentModel.BindingList<ConcordanceSearchItem>
	{
		public ConcordanceSearchItemCollection()
			: base()
		{
		}

		public ConcordanceSearchItemCollection(DataTable dtItems, DatabaseType databaseType)
			: this()
		{
			LoadDataTable(dtItems, databaseType);
		}

		public void LoadDataTable(DataTable dtItems, DatabaseType databaseType)
		{
			// Cleared first so a reload replaces the list; calling AppendDataTable directly keeps
			// existing items.
			this.ClearItems();
			AppendDataTable(dtItems, databaseType);
		}

		public void AppendDataTable(DataTable dtItems, DatabaseType databaseType)
		{
			foreach (DataRow rItem in dtItems.Rows)
			{
				this.Add(new ConcordanceSearchItem(rItem, databaseType));
			}
		}
	}
}
