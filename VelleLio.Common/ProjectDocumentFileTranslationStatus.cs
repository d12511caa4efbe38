namespace VelleLio.Common
{
    /// <summary>
    /// Status of translation processing of a document; None (0) means not processed.
    /// </summary>
    public enum ProjectDocumentFileTranslationStatus
    {
        None = 0
    }
}
