/*
 * Bindable, serializable list of WorkInProgressItem objects, filled from a DataTable either by the
 * constructor or by LoadDataTable.
 */
using System;
using System.Data;
using System.ComponentModel;

namespace VelleLio.Common
{
	[Serializable]
	public class WorkInProgressItemCollection : BindingList<WorkInProgressItem>
	{
		public WorkInProgressItemCollection()
		{
		}

		public WorkInProgressItemCollection(DataTable dtItems) : this()
		{
			LoadDataTable(dtItems);
		}

		/// <summary>
		/// Appends one item per row without clearing, so repeated loads keep earlier items.
		/// </summary>
		public void LoadDataTable(DataTable dtItems)
		{
			foreach (DataRow row in dtItems.Rows)
			{
				Add(new WorkInProgressItem(row));
			}
		}
	}
}
