/*
 * Asynchronously gets a read-only list of ROI values for a strategy provider over a chosen ROI
 * period, cancellable through a public token; implementers also report whether they are ready.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Domain.Copy.StrategyProviders.Roi
{
    public interface IStrategyProviderRoiService : IReadyStatusProvider
    {
        Task<IReadOnlyList<Copy.Roi.Roi>> GetRoiAsync(IStrategyProvider strategyProvider, 
                                                     StrategyRoiPeriod strategyRoiPeriod,
                                                     IPublicCancellationToken cancellationToken);
    }
}
