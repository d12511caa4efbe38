namespace VelleLio.Common
{
    /// <summary>
    /// Source of TM
    /// </summary>
    public enum TranslationMemorySources
    {
        /// <summary>
        /// OwnStandalone is 4, placed last rather than beside OwnProject, which keeps the earlier
        /// numbers.
        /// </summary>
        Undefined = 0,
        OwnProject,
        Public,
        Shared,
        OwnStandalone
    }
}
