/*
 * Groups an instruction can go to; LeaderTeam is the zero default.
 */
namespace VelleLio.Common
{
	public enum ProjectInstructionRecipientGroup
	{
		LeaderTeam = 0,
		Translators,
		Reviewers,
        Terminologists,
        InCountryReviewers
	}
}
