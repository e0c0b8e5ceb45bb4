/*
 * Treats an account as a follower's own account when the trader login, environment and plant id
 * are all equal. This is a separate test from the parent check.
 */
using Core.Container;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Copy.Followers.Account;

[Export(typeof(ISubAccountMatchingService))]
public class SubAccountMatchingService : ISubAccountMatchingService
{
    public bool CheckIfAccountMatchesFollower(ICIdTraderAccount subAccount, IFollower follower)
    {
        return follower.TraderLogin == subAccount.TraderLogin &&
               follower.Environment == subAccount.Environment &&
               follower.PlantId == subAccount.PlantId;
    }
}
