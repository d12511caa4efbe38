namespace VelleLio.Common
{
    /// <summary>
    /// Describes team type: Standard, FastProject, etc.
    /// </summary>
    public enum TeamType
    {
        /// <summary>
        /// Standard is 1 and FastProject 2, with the same names and numbers as in
        /// TranslationMemoryRoles.
        /// </summary>
        Undefined = 0,
        Standard,
        FastProject
    }
}
