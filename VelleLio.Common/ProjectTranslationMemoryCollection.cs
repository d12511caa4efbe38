/*
 * Serializable BindingList of ProjectTranslationMemory items that raises list-change events for
 * data binding.
 */
using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class ProjectTranslationMemoryCollection : BindingList<ProjectTranslationMemory>
    {
    }
}
