/*
 * Tags document files as source, rewrited or translated; zero means undefined.
 */
namespace VelleLio.Common
{
	public enum ProjectDocumentFileTypes
	{
		Undefined = 0,
        Source,
        Rewrited,
        Translated
    }
}
