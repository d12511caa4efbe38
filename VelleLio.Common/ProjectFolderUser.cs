using System;

namespace VelleLio.Common
{
    /// <summary>
    /// A user with access to a custom project folder.
    /// </summary>
    [Serializable]
    public class ProjectFolderUser
    {
    }
}
