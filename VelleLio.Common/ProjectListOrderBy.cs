using System;

namespace VelleLio.Common
{
	/// <summary>
	/// Describes order used when selecting list of projects
	/// </summary>
	[Serializable]
	public enum ProjectListOrderBy
	{
		/// <summary>
		/// Serializable; each Asc member is directly followed by its Desc pair, so reordering
		/// changes persisted numbers.
		/// </summary>
		None = 0,
		ProjectIdAsc,
		ProjectIdDesc,
		StartDateAsc,
		StartDateDesc,
		EndDateAsc,
		EndDateDesc,
		CreateDateAsc,
		CreateDateDesc
	}
}
