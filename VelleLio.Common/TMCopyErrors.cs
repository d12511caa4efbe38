namespace VelleLio.Common
{
	/// <summary>
	///  Errors when a TU tries to copy TM
	/// </summary>
	public enum TMCopyErrors: int
	{
		/// <summary>
		/// The trailing comments record the numbers; values 1 to 3 keep the same names and numbers
		/// as ProjectSaveErrors.
		/// </summary>
		NoErrors = 0,
		UnknownError, //	1
		NameInOtherProject, // 2
        NameInOtherTM, // 3
        PlacedInQueue // 4
	}
}
