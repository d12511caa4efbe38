/*
 * Bindable, serializable list of WordcountsItem objects that adds no behavior of its own.
 */
using System;
using System.ComponentModel;

namespace VelleLio.Common
{
	[Serializable]
	public class WordcountsItemCollection : BindingList<WordcountsItem>
	{
		public WordcountsItemCollection()
		{
		}
	}
}
