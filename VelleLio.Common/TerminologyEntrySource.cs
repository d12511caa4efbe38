/*
 * Origins of a terminology entry, numbered 1 to 3 with no zero member.
 */
namespace VelleLio.Common
{
	public enum TerminologyEntrySource
	{
		Document = 1,
		User = 2,
		Import = 3
	}
}
