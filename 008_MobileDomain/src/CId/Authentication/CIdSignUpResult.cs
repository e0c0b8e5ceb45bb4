/*
 * Outcome of a sign-up, carrying either a profile or an Error. IsNewlyCreated is always true, even
 * for a failed result, so callers should check success first.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.Authentication
{
    public class CIdSignUpResult : CIdAuthenticationResult, IIsNewlyCreatedProvider
    {
        public CIdSignUpResult(Error error) : base(false, error)
        {
        }

        public CIdSignUpResult(CIdUserProfile profile) : base(true)
        {
            Profile = profile;
        }

        public CIdUserProfile Profile { get; }

        public bool IsNewlyCreated => true;
    }
}
