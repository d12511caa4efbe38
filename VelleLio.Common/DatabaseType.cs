/*
 * Enumerates four database kinds, numbered zero through three in declaration order.
 */
namespace VelleLio.Common
{
	public enum DatabaseType
	{
		ProjectTM = 0,
		ProjectGlossary = 1,
		TranslationMemory = 2,
		TerminologyRepository = 3
	}
}
