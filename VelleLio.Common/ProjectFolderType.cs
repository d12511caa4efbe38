namespace VelleLio.Common
{
    /// <summary>
    /// All built-in project folder types
    /// </summary>
    public enum ProjectFolderType
    {
        /// <summary>
        /// Delivery, Reference and Custom share names with ProjectFileTypes but carry different
        /// numbers.
        /// </summary>
        Undefined = 0,
        Delivery,
        Reference,
        Custom
    }
}
