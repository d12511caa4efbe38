/*
 * Serializable BindingList of TerminologyRepository items that raises list-change events for data
 * binding.
 */
using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class TerminologyRepositoryCollection : BindingList<TerminologyRepository>
    {
    }
}
