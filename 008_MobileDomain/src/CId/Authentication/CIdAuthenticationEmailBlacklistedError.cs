/*
 * Authentication error that differs from others only by type; code and description go unchanged to
 * Error.
 */
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.Authentication
{
    public class CIdAuthenticationEmailBlacklistedError : Error
    {
        public CIdAuthenticationEmailBlacklistedError(string errorCode, string description) : base(errorCode, description)
        {
        }
    }
}
