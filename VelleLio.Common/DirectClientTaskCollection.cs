/*
 * Holds a serializable, bindable list of DirectClientTask items built from DataTable rows, one
 * item per row in row order.
 */
using System;
using System.Data;
using System.ComponentModel;

using VelleLio.Common;

namespace VelleLio.Common
{
	[Serializable()]
	public class DirectClientTaskCollection : BindingList<DirectClientTask>
	{
		public DirectClientTaskCollection()
		{
		}

		public DirectClientTaskCollection(DataTable dtTasks)
		{
			LoadDataTable(dtTasks);
		}

		/// <summary>
		/// Appends to any items already in the list without clearing them.
		/// </summary>
		public void LoadDataTable(DataTable dtTasks)
		{
			foreach (DataRow R in dtTasks.Rows) Add(new DirectClientTask(R));
		}
	} //DirectClientTaskCollection
}
