/*
 * Classifies an account's sharing relative to the logged-in user by comparing its SharedWith value
 * with the user's nickname and email.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;

namespace Mobile.Domain.Account
{
    [Export(typeof(ISharingStatusDetectionService))]
    public class SharingStatusDetectionService : ISharingStatusDetectionService
    {
        private readonly ICIdLoggedInUserService _loggedInUserService;

        public SharingStatusDetectionService(ICIdLoggedInUserService loggedInUserService)
        {
            _loggedInUserService = loggedInUserService;
        }

        public AccountSharingStatus GetStatus(ICIdTraderAccount account)
        {
            // With no SharedWith value or no logged-in user, the account is Unshared. This guard
            // also keeps IsSharedWithMe from running without a user.
            if (!account.SharedWith.HasChars() || _loggedInUserService.LoggedInUser == null)
                return AccountSharingStatus.Unshared;

            if (!IsSharedWithMe(account))
                return AccountSharingStatus.SharedByMe;

            return AccountSharingStatus.SharedWithMe;
        }

        private bool IsSharedWithMe(ICIdTraderAccount account)
        {
            var loggedInUser = _loggedInUserService.LoggedInUser.NotNull();

            // The comparison is exact and case-sensitive; for example, SharedWith "X" against
            // nickname "x" and a different email gives SharedByMe.
            return account.SharedWith == loggedInUser.Nickname || account.SharedWith == loggedInUser.Email;
        }
    }
}
