namespace VelleLio.Common
{
	/// <summary>
	///  Errors when a TU tries to copy termbase
	/// </summary>
	public enum TermbaseCopyErrors: int
	{
		/// <summary>
		/// NameInUse is 2, where the other copy-error enums use NameInOtherProject.
		/// </summary>
		NoErrors = 0,
		UnknownError, //	1
        NameInUse // 2
	}
}
