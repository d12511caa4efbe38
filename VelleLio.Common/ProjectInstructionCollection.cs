/*
 * Serializable BindingList of ProjectInstruction items that raises list-change events for data
 * binding.
 */
using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class ProjectInstructionCollection : BindingList<ProjectInstruction>
    {
    }
}
