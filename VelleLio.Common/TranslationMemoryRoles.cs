/*
 * Translation memory roles, with Undefined at zero and FastProjectCollector at three.
 */
namespace VelleLio.Common
{
    /// <summary>
    /// TM role
    /// </summary>
    public enum TranslationMemoryRoles
    {
        Undefined = 0,
        Standard,
        FastProject,
        FastProjectCollector
    }
}
