/*
 * Creates a copy deals loader bound to one follower.
 */
using Mobile.Domain.Copy.Followers;

namespace Mobile.Domain.Copy.StrategyProviders.History
{
    public interface ICopyFollowerDealsLoaderFactory
    {
        ICopyDealsLoader Create(IFollower follower);
    }
}
