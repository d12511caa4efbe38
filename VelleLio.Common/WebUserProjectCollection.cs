using System.ComponentModel;

namespace VelleLio.Common
{
    /// <summary>
    /// Summary description for WebUserProjectCollection.
    /// </summary>
    [System.Serializable]
    public class WebUserProjectCollection : BindingList<WebUserProject> { }
}
