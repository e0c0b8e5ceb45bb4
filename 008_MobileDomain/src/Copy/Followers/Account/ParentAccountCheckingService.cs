/*
 * Decides whether a trader account is a follower's parent. It compares the account's trader id,
 * plant id and environment with the follower's stored parent parameters.
 */
using Core.Container;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Copy.Followers.Account;

[Export(typeof(IParentAccountCheckingService))]
public class ParentAccountCheckingService : IParentAccountCheckingService
{
    public bool CheckIfAccountIsParentForFollower(ICIdTraderAccount parent, IFollower follower)
    {
        // A follower with no parent parameters has no parent, so every account fails the check.
        if (follower.ParentAccountParameters == null)
        {
            return false;
        }

        return CheckIfAccountIsMatchingParentParameters(parent, follower.ParentAccountParameters.Value);
    }

    public bool CheckIfAccountIsMatchingParentParameters(ICIdTraderAccount parent, ParentAccountParameters parameters)
    {
        return parent.TraderId == parameters.TraderId &&
               parent.PlantId == parameters.PlantId &&
               parent.Environment == parameters.Environment;
    }
}
