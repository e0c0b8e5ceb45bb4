/*
 * Outcome of a sign-in with an external token: success carries the profile and whether the account
 * was just created, while failure passes only an Error to the base. In a failure result, Profile
 * is null and IsNewlyCreated is false.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.Authentication
{
    public class CIdExternalTokenAuthenticationResult : CIdAuthenticationResult, IIsNewlyCreatedProvider
    {
        public CIdExternalTokenAuthenticationResult(CIdUserProfile profile, bool isNewlyCreated) : base(true) 
        {
            Profile = profile;
            IsNewlyCreated = isNewlyCreated;
        }

        public CIdExternalTokenAuthenticationResult(Error error) : base(false, error)
        {
        }

        public CIdUserProfile Profile { get; }

        public bool IsNewlyCreated { get; }
    }
}
