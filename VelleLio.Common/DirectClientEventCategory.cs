/*
 * Enumerates five event categories, numbered zero through four in declaration order.
 */
namespace VelleLio.Common
{
	public enum DirectClientEventCategory
	{
		NoteCreated = 0,
		OfferSent = 1,
		Project = 2,
		TaskCompleted = 3,
		TaskScheduled = 4
	}
}
