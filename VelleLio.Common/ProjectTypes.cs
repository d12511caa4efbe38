/*
 * Project types with explicit numbers; Undefined is 999 and FastProject implicitly 2.
 */
namespace VelleLio.Common
{
	public enum ProjectTypes
	{
		Undefined = 999,
		Standard = 1,
		FastProject,
		PrivateTeam = 4,
		GitHub = 5,
	}
}
