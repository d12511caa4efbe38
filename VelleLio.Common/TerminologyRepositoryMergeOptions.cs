namespace VelleLio.Common
{
    /// <summary>
    /// Terminology Repository merging options:
    /// - Do not merge with repository;
    /// - Overwrite terms
    /// - Add terms
    /// - Add terms and set as default
    /// </summary>
    public enum TerminologyRepositoryMergeOptions
    {
        /// <summary>
        /// DoNotMerge is 0, so an unset option performs no merge; AddTermsAndSetAsDefault is 3.
        /// </summary>
        DoNotMerge = 0,
        OverwriteTerms,
        AddTerms,
        AddTermsAndSetAsDefault
    }
}
