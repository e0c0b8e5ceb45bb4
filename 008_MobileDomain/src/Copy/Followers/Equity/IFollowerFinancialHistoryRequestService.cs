/*
 * Disposable, readiness-reporting service that loads a follower's equity history for an ROI
 * period.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Copy.Followers.Equity
{
    public interface IFollowerFinancialHistoryRequestService : IReadyStatusProvider, IDisposable
    {
        /// <summary>
        /// Returns the history as an array of Copy.Equity.Equity points.
        /// </summary>
        Task<Copy.Equity.Equity[]> LoadFinancialHistoryAsync(IFollower strategyProvider, StrategyRoiPeriod strategyRoiPeriod, IPublicCancellationToken cancellationToken);
    }
}
