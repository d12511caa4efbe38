/*
 * Registration result codes, from NoError at zero to UnknownError at four.
 */
namespace VelleLio.Common
{
    public enum UserRegistrationError
    {
        NoError = 0,
        LoginAlreadyExists,
        NotInDatabase,
        InternalError,
        UnknownError
    }
}
