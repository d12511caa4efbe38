namespace VelleLio.Common
{
	/// <summary>
	/// Describes project member roles
	/// </summary>
	public enum ProjectMemberRoles
	{
		/// <summary>
		/// Undefined is 0; the two in-country roles are 4 and 5 by position.
		/// </summary>
		Undefined = 0,
		Translation,
		Proofreading,
		Terminology,
        InCountryReview,
        InCountryReviewEdit
	}
}
