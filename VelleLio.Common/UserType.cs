/*
 * User kinds with explicit numbers, from Unknown at zero to PersonalUser at ten.
 */
namespace VelleLio.Common
{
	public enum UserType
	{
		Unknown = 0,
		SystemAdministrator = 1,		
		ClientAdministrator = 2,
		ClientPowerUser = 3,
		ClientUser = 4,
		AgencyAdministrator = 5,
		AgencyProjectManager = 6,		
		AgencyTranslator = 7,
		IndividualTranslator = 8,
		TeamLeader = 9,
		PersonalUser = 10		
	}
}
