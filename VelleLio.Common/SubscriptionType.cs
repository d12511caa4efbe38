namespace VelleLio.Common
{
	/// <summary>
	/// Subscription types:
	/// - Free subscription used by freelance translators and translation 
	/// - Corporate edition used by translation agencies
	/// </summary>
	public enum SubscriptionType
	{
		/// <summary>
		/// Every member has an explicit value from 0 to 14, so members may be reordered without
		/// changing numbers; a new type needs a fresh value, such as 15.
		/// </summary>
		Undefined = 0,
		FreeForBusiness = 1,
		CorporateEdition = 2,
        OutsourcerPlus = 3,
        OutsourcerUnlimited = 4,
        OutsourcerTrial = 5,
        AgencyFree = 6,
        AgencyStandard = 7,
        AgencyPlus = 8,
        AgencyUnlimited = 9,
        AgencyTrial = 10,
        TeamLeaderFree = 11,
        TeamLeaderTrial = 12,
        TeamLeaderUnlimited = 13,
        Translator = 14
	}
}
