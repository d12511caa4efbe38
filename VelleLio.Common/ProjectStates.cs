/*
 * Project lifecycle states, numbered in declaration order from Undefined at zero.
 */
namespace VelleLio.Common
{
	public enum ProjectStates
	{
		Undefined = 0,		
		InPreparation, // project in creating wizard
		InProgress,
		Completed,
        Enquiry,
        Archiving,
        InArchive,
		Holding,
		OnHold
	}
}
