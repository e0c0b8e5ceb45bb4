/*
 * Outcome of a sign-in with a token: success carries the profile, an auth token and an in-app
 * token, while failure only hands an Error to the base. In a failure result, Profile, AuthToken
 * and InAppToken all stay null.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.Authentication
{
    public class CIdTokenAuthenticationResult : CIdAuthenticationResult
    {
        public CIdTokenAuthenticationResult(CIdUserProfile profile,
                                            string authToken,
                                            string inAppToken) : base(true)
        {
            Profile = profile;
            AuthToken = authToken;
            InAppToken = inAppToken;
        }

        public CIdTokenAuthenticationResult(Error error) : base(false, error)
        {
        }

        public CIdUserProfile Profile { get; }

        public string AuthToken { get; }

        public string InAppToken { get; }
    }
}
