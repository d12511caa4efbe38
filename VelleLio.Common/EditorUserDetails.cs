using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Details of an editor user.
    /// </summary>
    [Serializable]
    public class EditorUserDetails : User
    {
    }
}
