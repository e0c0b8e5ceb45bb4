/*
 * Event payload for a completed CId login, carrying the user profile, the login method and the
 * isNewlyCreated flag exactly as the caller gives them.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Connection
{
    public class CIdLoggedInEventArgs
    {
        public CIdLoggedInEventArgs(ICIdUserProfile userProfile, CIdLoginMethod loginMethod, bool isNewlyCreated)
        {
            UserProfile = userProfile;
            LoginMethod = loginMethod;
            IsNewlyCreated = isNewlyCreated;
        }

        public ICIdUserProfile UserProfile { get; }

        public CIdLoginMethod LoginMethod { get; }

        public bool IsNewlyCreated { get; }
    }
}
