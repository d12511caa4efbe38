/*
 * Login result codes, numbered in declaration order from NoError at zero to Unknown at eight.
 */
namespace VelleLio.Common
{
    /// <summary>
    /// User logion error type
    /// </summary>
    public enum UserLoginError
    {
        NoError = 0,
        NoErrorPasswordChangeNeeded,
        WrongCredentials,
        LockedAccount,
        PasswordExpired,
        EmailNotConfirmed,
        NotAcceptedBySuperior,
        UnsupportedAccountType,
        Unknown
    }
}
