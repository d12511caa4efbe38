namespace VelleLio.Common
{
    /// <summary>
    /// Describes project source:
    /// - text was already internally translated and we upload it to analyze in order to validate terminology, etc
    /// - text was done by outside translation but we want to check it as well (to validate terminology, etc)
    /// </summary>
    public enum ProjectSources
    {
        /// <summary>
        /// Undefined is 0; InHouse is 1 and External 2, so a default-initialised value means
        /// neither source.
        /// </summary>
        Undefined = 0,
        InHouse,
        External
    }
}
