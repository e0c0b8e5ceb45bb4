/*
 * Result of an auth-token request, built either with the token, which marks success in the base,
 * or with an error, which marks failure.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.CId.Authentication
{
    public class CIdAuthTokenResult : PromiseResult
    {
        public CIdAuthTokenResult(string authToken) : base(true)
        {
            AuthToken = authToken;
        }

        public CIdAuthTokenResult(CIdAuthTokenRequestError error) : base(false)
        {
            Error = error;
        }

        /// <summary>
        /// Null when the object was built from an error.
        /// </summary>
        public string AuthToken { get; }

        public CIdAuthTokenRequestError Error { get; }
    }
}
