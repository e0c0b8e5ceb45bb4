/*
 * Creates a value source for how much can be removed from a given follower.
 */
using Mobile.Domain.Repositories;

namespace Mobile.Domain.Copy.Followers.FundsManagement.RemoveFunds
{
    public interface IAvailableToRemoveValueSourceFactory
    {
        IAvailableToRemoveValueSource Create(IRepositoryItemProvider<IFollower> followerProvider);
    }
}
