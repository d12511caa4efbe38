/*
 * Plain serializable holder for a postal address; the country is kept both as an optional numeric
 * id and as a display name.
 */
using System;

namespace VelleLio.Common
{

	[Serializable]
	public class Address
	{
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string City { get; set; }
		public string Province { get; set; }
		public string ZipCode { get; set; }
		public long? CountryId { get; set; }
		public string CountryName { get; set; }
	}
}
