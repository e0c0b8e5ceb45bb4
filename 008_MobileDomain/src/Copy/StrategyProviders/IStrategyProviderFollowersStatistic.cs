/*
 * Follower statistics for a strategy provider, made of active and all-time counts plus the daily
 * chart. A service fetches them asynchronously by provider id with a cancellation token.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IStrategyProviderFollowersStatistic
    {
        long ActiveFollowersCount { get; }
        long AllTimeFollowersCount { get; }
        IStrategyProviderFollowersChart FollowersChart { get; }
    }
    public interface IStrategyProviderFollowersStatisticService
    {
        Task<IStrategyProviderFollowersStatistic> GetFollowersStatisticAsync(long strategyProviderId, IPublicCancellationToken cancellationToken);
    }
}
