namespace VelleLio.Common
{
	/// <summary>
	/// Represents work state (accepted, rejected ...)
	/// </summary>
	public enum WorkStates
	{
		/// <summary>
		/// Confirmed is 2 and Rejected 3 by position after Waiting.
		/// </summary>
		Undefined = 0,
		Waiting,
		Confirmed,
		Rejected
	}
}
