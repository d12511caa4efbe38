namespace VelleLio.Common
{
    /// <summary>
    /// Describes package type
    /// </summary>
    public enum PackageTypes
    {
        /// <summary>
        /// Undefined is 0, so a default-initialised value reads as no package type.
        /// </summary>
        Undefined = 0,
        Translation,
        Glossary
    }
}
