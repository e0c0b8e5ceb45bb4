/*
 * Immutable summary of a provider's followers: active count, all-time count and the daily chart.
 * Values are stored as passed, with no check that the active count stays within the all-time
 * count.
 */
namespace Mobile.Domain.Copy.StrategyProviders
{
    public class StrategyProviderFollowersStatistic : IStrategyProviderFollowersStatistic
    {
        public StrategyProviderFollowersStatistic(
            long activeFollowersCount, long allTimeFollowersCount, IStrategyProviderFollowersChart followersChart)
        {
            ActiveFollowersCount = activeFollowersCount;
            AllTimeFollowersCount = allTimeFollowersCount;
            FollowersChart = followersChart;
        }

        public long ActiveFollowersCount { get; }

        public long AllTimeFollowersCount { get; }

        public IStrategyProviderFollowersChart FollowersChart { get; }
    }
}
