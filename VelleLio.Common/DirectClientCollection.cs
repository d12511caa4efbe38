/*
 * Serializable BindingList of DirectClient items that raises list-change events for data binding.
 */
using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class DirectClientCollection : BindingList<DirectClient>
    {
    }
}
