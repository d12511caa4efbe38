using System;

namespace VelleLio.Common
{
    /// <summary>
    /// The prices of a price list for one language pair.
    /// </summary>
    [Serializable]
    public class PriceListItem
    {
    }
}
