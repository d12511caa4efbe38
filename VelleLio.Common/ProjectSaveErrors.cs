namespace VelleLio.Common
{
	/// <summary>
	///  Errors when trying to save a Project
	/// </summary>
	public enum ProjectSaveErrors: int
	{
		/// <summary>
		/// The trailing comments record the implicit numbers 1 to 3 and must match member order.
		/// </summary>
		NoErrors = 0,
		UnknownError, //	1
		NameInOtherProject, // 2
		NameInOtherTM // 3
	}
}
