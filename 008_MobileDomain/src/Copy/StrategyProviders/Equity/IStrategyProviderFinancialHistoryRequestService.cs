/*
 * Contract for asynchronously loading a strategy provider's equity history for one ROI period,
 * cancellable through a public token. Implementers also report readiness and must be disposed.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Equity;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Copy.StrategyProviders.Equity
{
    public interface IStrategyProviderFinancialHistoryRequestService : IReadyStatusProvider, IDisposable
    {
        Task<Copy.Equity.Equity[]> LoadFinancialHistoryAsync(IStrategyProvider strategyProvider, StrategyRoiPeriod strategyRoiPeriod, IPublicCancellationToken cancellationToken);
    }
}
