/*
 * A bindable list of coupons loaded from DataTable rows, which replace any earlier contents, with
 * a lookup for the next usable coupon.
 */
using System;
using System.Linq;
using System.Data;
using System.Xml.Serialization;
using VelleLio.Common;

namespace VelleLio.Common
{
	[Serializable]
	public class CouponCollection : System.ComponentModel.BindingList<Coupon>
	{
		public CouponCollection()
			: base()
		{
		}

		public CouponCollection(DataTable dtCoupons)
			: this()
		{
			LoadDataTable(dtCoupons);
		}

		public void LoadDataTable(DataTable dtCoupons)
		{
			this.Clear();

			foreach (DataRow rCoupon in dtCoupons.Rows)
			{
				this.Add(new Coupon(rCoupon));
			}
		}

		/// <summary>
		/// Returns the available coupon of this type with the earliest CreatedUtc, or null when
		/// none match.
		/// </summary>
		public Coupon GetAvailable(CouponType type)
		{
			return this
				.Where(c => c.Type == type && c.IsAvailable)
				.OrderBy(c => c.CreatedUtc)
				.FirstOrDefault();
		}
	}
}
