/*
 * A followers chart is a read-only list of days, each pairing a UTC day with a follower count held
 * as a long.
 */
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IStrategyProviderFollowersChart
    {
        IReadOnlyList<IStrategyProviderFollowersChartDay> Days { get; }
    }
    public interface IStrategyProviderFollowersChartDay
    {
        DateTime DayUtc { get; }
        long FollowersCount { get; }
    }
}
