using System.ComponentModel;

namespace VelleLio.Common
{
    /// <summary>
    /// Summary description for UserCollection.
    /// </summary>
    [System.Serializable]
    public class UserCollection : BindingList<User> { }
}
