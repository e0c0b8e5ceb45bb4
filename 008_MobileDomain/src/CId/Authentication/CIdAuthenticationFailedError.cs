/*
 * Authentication error that differs from others only by type; code and description go to Error.
 */
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.Authentication
{
    public class CIdAuthenticationFailedError : Error
    {
        public CIdAuthenticationFailedError(string errorCode, string description) : base(errorCode, description)
        {
        }
    }
}
