using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    /// <summary>
    /// A custom project folder and the users who may use it.
    /// </summary>
    [Serializable]
    public class ProjectFolder
    {
        public long Id { get; set; }
        public BindingList<ProjectFolderUser> Users { get; set; }

        public ProjectFolder()
        {
            Users = new BindingList<ProjectFolderUser>();
        }
    }
}
