/*
 * Checks whether a trader sub-account corresponds to a given follower.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Copy.Followers.Account
{
    public interface ISubAccountMatchingService
    {
        bool CheckIfAccountMatchesFollower(ICIdTraderAccount subAccount, IFollower follower);
    }
}
