namespace VelleLio.Common
{
	/// <summary>
	/// Invoice specification states
	/// </summary>
	public enum InvoiceSpecificationStates
	{
		/// <summary>
		/// Values after Undefined are implicit, so inserting a member renumbers Waiting, Accepted
		/// and Paid.
		/// </summary>
		Undefined = 0,
		Waiting,
		Accepted,
		Paid
	}
}
