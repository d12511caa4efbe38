/*
 * Translation memory types, numbered from Undefined at zero to Hidden at 4.
 */
namespace VelleLio.Common
{
    public enum TranslationMemoryTypes
    {
        Undefined = 0,
        Project = 1,
        Standalone,
        Deleted,
        Hidden
    }
}
