/*
 * Bindable, serializable list of DirectClientEvent items, adding no behaviour beyond BindingList.
 */
using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class DirectClientEventCollection : BindingList<DirectClientEvent>
    {
        public DirectClientEventCollection() : base()
        {
        }
    }
}
