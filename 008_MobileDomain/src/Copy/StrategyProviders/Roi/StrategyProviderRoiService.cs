/*
 * Singleton service that loads a strategy provider's time-weighted ROI for one period and turns it
 * into a list of Roi values with an IRoiCalculator. It waits for the request service to be ready
 * before loading, and its own readiness comes from that same service through ReadyStatusWrapper.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.Copy.StrategyProviders.Roi
{
    [Export(InstanceKind.Singleton, new[] { typeof(IStrategyProviderRoiService) })]
    public class StrategyProviderRoiService : ReadyStatusWrapper,
        IStrategyProviderRoiService
    {
        private readonly IStrategyProviderTimeWeightedRoiRequestService _providerTimeWeightedRoiRequestService;
        private readonly IRoiCalculator _roiCalculator;

        public StrategyProviderRoiService(
            IStrategyProviderTimeWeightedRoiRequestService providerTimeWeightedRoiRequestService,
            IRoiCalculator roiCalculator) : base(providerTimeWeightedRoiRequestService)
        {
            _providerTimeWeightedRoiRequestService = providerTimeWeightedRoiRequestService;
            _roiCalculator = roiCalculator;
        }

        public async Task<IReadOnlyList<Copy.Roi.Roi>> GetRoiAsync(IStrategyProvider strategyProvider,
            StrategyRoiPeriod strategyRoiPeriod, IPublicCancellationToken cancellationToken)
        {
            // Callers must be on the main thread; the assert enforces it.
            ThreadAssert.IsMain();

            // An already cancelled token returns null rather than throwing, so callers must handle
            // null.
            if (cancellationToken.IsCanceled) return null;

            await _providerTimeWeightedRoiRequestService.ReadyAsync(cancellationToken);

            var roi = await _providerTimeWeightedRoiRequestService.LoadRoiAsync(strategyProvider, strategyRoiPeriod,
                cancellationToken);

            // When nothing was loaded the result is also null and the calculator is not called.
            if (roi is null) return null;

            return _roiCalculator.CalculateRoi(roi);
        }
    }
}
