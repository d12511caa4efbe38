/*
 * Explicit values make Rejected 1 and Accepted 2, opposite to their declaration order.
 */
namespace VelleLio.Common
{
	public enum ExternalReviewState
	{
		NotReviewed = 0,
		Accepted = 2,
		Rejected = 1
	}
}
