/*
 * Loads a follower's aggregated per-symbol daily statistic from a start date. Subscribing to
 * statistic updates with a callback returns an IDisposable.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Statistic;

namespace Mobile.Domain.Copy.Followers
{
    public interface IFollowerStatisticRepository
    {
        Task<IAggregatedSymbolDayStatistic> GetStatisticAsync(IFollower follower, DateTime fromDate, IPublicCancellationToken cancellationToken);
        IDisposable SubscribeToStatisticsUpdates(IFollower follower, Action callback);
    }
}
