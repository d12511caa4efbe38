/*
 * Serializable BindingList of TranslationMemory items that raises list-change events for data
 * binding.
 */
using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    [Serializable]
    public class TranslationMemoryCollection : BindingList<TranslationMemory>
    {
    }
}
