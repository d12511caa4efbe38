/*
 * User account states with explicit values; zero is Unknown, two is Blocked.
 */
namespace VelleLio.Common
{
    public enum UserState
    {
        Unknown = 0,
        Normal = 1,
        Blocked = 2
    }
}
