/*
 * Checks whether a trader account is a follower's parent, or matches a given set of parent account
 * parameters.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Copy.Followers.Account
{
    public interface IParentAccountCheckingService
    {
        bool CheckIfAccountIsParentForFollower(ICIdTraderAccount parent, IFollower follower);
        bool CheckIfAccountIsMatchingParentParameters(ICIdTraderAccount parent, ParentAccountParameters parameters);
    }
}
