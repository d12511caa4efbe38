/*
 * Ways to resolve import conflicts; DuplicateConcepts is implicitly zero, the default.
 */
namespace VelleLio.Common
{
	public enum TerminologyImportConflictsResolving
	{
		DuplicateConcepts,
		MergeKeepExisting,
		MergeOverwrite
	}
}
