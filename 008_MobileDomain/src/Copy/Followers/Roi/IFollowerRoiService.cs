/*
 * Disposable, readiness-reporting service that gets a follower's ROI points for a period ending at
 * a given time, and its nullable all-time ROI. It returns Roi values rather than the time-weighted
 * points of the request service.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Copy.Followers.Roi
{
    public interface IFollowerRoiService : IReadyStatusProvider, IDisposable
    {
        Task<Copy.Roi.Roi[]> GetRoiAsync(IFollower follower, StrategyRoiPeriod strategyRoiPeriod, DateTime to, IPublicCancellationToken publicCancellationToken);
        Task<decimal?> GetAllTimeRoiAsync(IFollower follower, IPublicCancellationToken publicCancellationToken);
    }
}
