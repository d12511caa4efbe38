using System;

namespace VelleLio.Common
{
    /// <summary>
    /// An item of the scope of work an offer describes.
    /// </summary>
    [Serializable]
    public class OfferScopeItem
    {
        public OfferScopeItem Copy()
        {
            return (OfferScopeItem) MemberwiseClone();
        }
    }
}
