/*
 * Holds a serializable, bindable list of GitHubProject items; the DataTable constructor adds one
 * item per row, in row order.
 */
using System;
using System.Data;
using System.ComponentModel;


namespace VelleLio.Common.GitHub
{
	[Serializable()]
	public class GitHubProjectCollection : BindingList<GitHubProject>
	{
		public GitHubProjectCollection()
		{
		}

		public GitHubProjectCollection(DataTable dtProjects)
		{
			foreach (DataRow R in dtProjects.Rows) Add(new GitHubProject(R));
		}

	} //GitHubProjectCollection
}
