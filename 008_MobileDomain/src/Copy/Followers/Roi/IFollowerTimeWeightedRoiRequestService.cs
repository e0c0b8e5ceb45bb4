/*
 * Disposable, readiness-reporting request layer that loads a follower's time-weighted ROI points
 * for a period ending at a given time, and its nullable all-time ROI. IRoiCalculator takes these
 * points as input.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Copy.Followers.Roi
{
    public interface IFollowerTimeWeightedRoiRequestService : IReadyStatusProvider, IDisposable
    {
        Task<ITimeWeightedRoi[]> LoadRoiAsync(IFollower follower, StrategyRoiPeriod strategyRoiPeriod, DateTime to, IPublicCancellationToken publicCancellationToken);
        Task<decimal?> LoadAllTimeRoiAsync(IFollower follower, IPublicCancellationToken publicCancellationToken);
    }
}
