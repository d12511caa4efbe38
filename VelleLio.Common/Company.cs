/*
 * Serializable company record whose constructor attaches an empty Address, so a newly built
 * company never starts with a null address.
 */
using System;

namespace VelleLio.Common
{
	[Serializable]
	public class Company
	{
		public long Id { get; set; }
		public string Name { get; set; }
		public long OwnerId { get; set; }
		public Address Address { get; set; }
		public string TaxNumber { get; set; }
		public string Phone { get; set; }
		public string Website { get; set; }
		public string Email { get; set; }
		public string CompanyPass { get ; set; }

		/// <summary>
		/// Setting Address here lets callers fill address fields straight away without a null
		/// check.
		/// </summary>
		public Company()
		{
			Address = new Address();
		}
	}
}
