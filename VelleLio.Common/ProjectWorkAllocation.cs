using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    /// <summary>
    /// The work of a project allocated to its team members.
    /// </summary>
    [Serializable]
    public class ProjectWorkAllocation
    {
        public BindingList<ProjectWorkItem> Items { get; set; }

        public ProjectWorkAllocation()
        {
            Items = new BindingList<ProjectWorkItem>();
        }
    }
}
