/*
 * Serializable BindingList of ProjectFolder items that raises list-change events for data binding.
 */
using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class ProjectFolderCollection : BindingList<ProjectFolder>
    {
    }
}
