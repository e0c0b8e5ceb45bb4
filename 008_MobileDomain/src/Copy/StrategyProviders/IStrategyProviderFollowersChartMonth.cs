/*
 * Monthly chart point: a UTC month and an average follower count held as a long.
 */
using System;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IStrategyProviderFollowersChartMonth
    {
        DateTime MonthInUtc { get; }
        long FollowersAverageCount { get; }
    }
}
