/*
 * Tells system clients from user-defined ones; None is the zero default.
 */
namespace VelleLio.Common
{
	public enum ProjectClientTypes
	{
		None = 0,
		SystemClient,
		UserDefinedClient
	}
}
