/*
 * Serializable BindingList of PriceListItem entries that raises list-change events for data
 * binding.
 */
using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class PriceListCollection : BindingList<PriceListItem>
    {
    }
}
