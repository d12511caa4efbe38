/*
 * An empty, serializable, bindable list of User items with no added behavior.
 */
using System;
using System.ComponentModel;

using VelleLio.Common;

namespace VelleLio.Common
{
	[Serializable()]
	public class EditorUserCollection : BindingList<User>
	{
		public EditorUserCollection()
		{}
	}
}
