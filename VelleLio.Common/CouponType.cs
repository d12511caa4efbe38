/*
 * Defines coupon kinds, with zero reserved for the Undefined default.
 */
namespace VelleLio.Common
{
	public enum CouponType
	{
		Undefined = 0,
		WordsForFree = 1
	}
}
