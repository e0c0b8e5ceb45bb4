/*
 * Loads time-weighted ROI entries as an array for a provider and ROI period, cancellable. Like the
 * equity history service, it reports readiness and is disposable.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Copy.StrategyProviders.Roi
{
    public interface IStrategyProviderTimeWeightedRoiRequestService :  IReadyStatusProvider, IDisposable
    {
        Task<ITimeWeightedRoi[]> LoadRoiAsync(IStrategyProvider strategyProvider, StrategyRoiPeriod strategyRoiPeriod, IPublicCancellationToken cancellationToken);
    }
}
