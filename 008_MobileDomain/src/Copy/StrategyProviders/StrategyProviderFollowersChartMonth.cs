/*
 * Immutable data point pairing a month with the average follower count for it; unlike the daily
 * point it has no value equality.
 */
using System;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public class StrategyProviderFollowersChartMonth : IStrategyProviderFollowersChartMonth
    {
        public StrategyProviderFollowersChartMonth(DateTime monthInUtc, long followersAverageCount)
        {
            MonthInUtc = monthInUtc;
            FollowersAverageCount = followersAverageCount;
        }

        public DateTime MonthInUtc { get; }

        public long FollowersAverageCount { get; }
    }
}
