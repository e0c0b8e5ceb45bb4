/*
 * Loads aggregated symbol day statistics for a provider starting from a given date. It also
 * registers a callback for statistic updates and returns an IDisposable that stands for that
 * subscription.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Statistic;
using System;
using System.Threading.Tasks;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IStrategyProviderStatisticRepository
    {
        Task<IAggregatedSymbolDayStatistic> GetStatisticAsync(IStrategyProvider provider,
                                               DateTime fromDate,
                                               IPublicCancellationToken cancellationToken);
        IDisposable SubscribeToStatisticsUpdates(IStrategyProvider provider, Action callback);
    }
}
