using System;

namespace VelleLio.Common
{
    /// <summary>
    /// The subscription of a company.
    /// </summary>
    [Serializable]
    public class Subscription
    {
    }
}
