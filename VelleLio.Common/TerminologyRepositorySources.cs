namespace VelleLio.Common
{
    /// <summary>
    /// Described terminology repository sources:
    /// Owner - current user who have been logged in;
    /// Administered - repository which is delegated for managiment to the current user,
    /// Public - system terminology, which managed by TAUS
    /// </summary>
    public enum TerminologyRepositorySources
    {
        /// <summary>
        /// Shared is 4 and is not among the sources listed in the summary above.
        /// </summary>
        Undefined = 0,
        Own,
        Administered,
        Public,
        Shared
    }
}
