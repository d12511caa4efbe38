/*
 * Work task kinds, numbered from Undefined at zero through Review at seven.
 */
namespace VelleLio.Common
{
	/// <summary>
	/// Work tasks
	/// </summary>
	public enum ProjectWorkTasks
	{
		Undefined = 0,
		Available,
        Preparation,
		Postproduction,
		Proofreading,
		Terminology,
		Translation,
		Review
	}
}
