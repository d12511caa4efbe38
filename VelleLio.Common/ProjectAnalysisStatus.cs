namespace VelleLio.Common
{
	/// <summary>
	/// Statuses of project analysis
	/// </summary>
	public enum ProjectAnalysisStatus
	{
		/// <summary>
		/// No explicit values: Undone is 0 and is what an unset field holds.
		/// </summary>
		Undone,
		InProgress,
		Done,
        Error
	}
}
