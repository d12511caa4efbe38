namespace VelleLio.Common
{
    /// <summary>
    /// Status of pseudo processing of a document; None (0) means not processed.
    /// </summary>
    public enum ProjectDocumentFileRewritingStatus
    {
        None = 0
    }
}
