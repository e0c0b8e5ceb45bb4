/*
 * Aggregates day statistics for one symbol over a period asynchronously and can be cancelled.
 * StatisticChanged lets callers know to request the data again.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Time;

namespace Mobile.Domain.Statistic
{
    public interface ISymbolDayStatisticAggregator
    {
        Task<IAggregatedSymbolDayStatistic> GetAggregatedStatisticAsync(IPeriod period, long symbolId,
            IPublicCancellationToken cancellationToken);

        event Action StatisticChanged;
    }
}
