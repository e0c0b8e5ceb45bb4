/*
 * Authentication error that differs from others only by type; code and description go to Error.
 */
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.Authentication
{
    public class CIdAuthenticationOAuthNewClientError : Error
    {
        public CIdAuthenticationOAuthNewClientError(string errorCode, string description) : base(errorCode, description)
        {
        }
    }
}
