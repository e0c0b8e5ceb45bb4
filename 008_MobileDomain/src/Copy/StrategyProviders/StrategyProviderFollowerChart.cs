/*
 * Immutable wrapper around the read-only list of daily points that forms a provider's followers
 * chart; the list reference is stored as passed.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public class StrategyProviderFollowerChart : IStrategyProviderFollowersChart
    {
        public StrategyProviderFollowerChart(IReadOnlyList<IStrategyProviderFollowersChartDay> days)
        {
            Days = days;
        }

        public IReadOnlyList<IStrategyProviderFollowersChartDay> Days { get; }
    }
}
