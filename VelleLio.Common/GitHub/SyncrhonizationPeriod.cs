/*
 * Sync intervals of daily, weekly and monthly; zero marks an unset value.
 */
namespace VelleLio.Common.GitHub
{
    public enum SyncrhonizationPeriod
    {
        Undefined = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3
    }
}
