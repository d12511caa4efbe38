using System.ComponentModel;

namespace VelleLio.Common
{
    /// <summary>
    /// Summary description for TranslationMemorySegmentCollection.
    /// </summary>
    [System.Serializable]
    public class TranslationMemorySegmentCollection : BindingList<TranslationMemorySegment> { }
}
