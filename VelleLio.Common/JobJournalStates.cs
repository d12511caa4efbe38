namespace VelleLio.Common
{
	/// <summary>
	/// Job journal item state (waiting, accepted, rejected ...)
	/// </summary>
	public enum JobJournalStates : int
	{
		/// <summary>
		/// Explicit int base; Waiting is 1, Accepted 2, Rejected 3 by position.
		/// </summary>
		Undefined = 0,
		Waiting,
		Accepted,
		Rejected
	}
}
