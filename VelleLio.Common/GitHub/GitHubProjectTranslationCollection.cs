/*
 * Holds a bindable list of GitHubProjectTranslation items built one per DataTable row, and prints
 * itself as their target language codes.
 */
using System;
using System.Data;
using System.Linq;
using System.ComponentModel;

using VelleLio.Common;

namespace VelleLio.Common.GitHub
{
	[Serializable()]
	public class GitHubProjectTranslationCollection : BindingList<GitHubProjectTranslation>
	{
		public GitHubProjectTranslationCollection()
		{
		}

		public GitHubProjectTranslationCollection(System.Data.DataTable dtTranslations)
		{
			foreach (DataRow R in dtTranslations.Rows) Add(new GitHubProjectTranslation(R));
		}

		/// <summary>
		/// Two items with codes "de" and "fr" give "de, fr"; an empty list gives "Empty".
		/// </summary>
		public override string ToString()
		{
			if (this.Count > 0)
				return string.Join(", ", this.Select(x => x.TargetLangCode).ToArray());
			else
				return "Empty";
		}
	} //GitHubProjectTranslationCollection
}
