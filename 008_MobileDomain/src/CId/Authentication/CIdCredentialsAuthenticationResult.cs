/*
 * Outcome of a credentials sign-in: success carries the profile, an auth token and a one-time auth
 * token, while failure carries only an Error passed to the base. In a failure result, the three
 * success properties stay null.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.Authentication
{
    public class CIdCredentialsAuthenticationResult : CIdAuthenticationResult
    {
        public CIdCredentialsAuthenticationResult(string authToken,
                                                  string oneTimeAuthToken,
                                                  CIdUserProfile profile) : base(true) 
        {
            Profile = profile;
            AuthToken = authToken;
            OneTimeAuthToken = oneTimeAuthToken;
        }

        public CIdCredentialsAuthenticationResult(Error error) : base(false, error)
        {
        }

        public CIdUserProfile Profile { get; }
        public string AuthToken { get; }
        public string OneTimeAuthToken { get; }
    }
}
