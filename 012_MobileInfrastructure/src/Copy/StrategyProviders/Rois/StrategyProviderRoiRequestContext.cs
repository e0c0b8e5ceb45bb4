/*
 * Bundles the inputs of one strategy-provider ROI request (provider id, ROI period and optional
 * trader registration time) with a TaskCompletionSource through which the result array is
 * delivered to whoever awaits it.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.Roi;

namespace Mobile.Infrastructure.Copy.StrategyProviders.Rois;

public sealed class StrategyProviderRoiRequestContext
{
    public StrategyProviderRoiRequestContext(
        long strategyProviderId,
        StrategyRoiPeriod strategyRoiPeriod,
        DateTime? traderRegistrationUtcDateTime)
    {
        StrategyProviderId = strategyProviderId;
        StrategyRoiPeriod = strategyRoiPeriod;
        TraderRegistrationUtcDateTime = traderRegistrationUtcDateTime;
    }

    public long StrategyProviderId { get; }
    public StrategyRoiPeriod StrategyRoiPeriod { get; }
    public DateTime? TraderRegistrationUtcDateTime { get; }
    /// <summary>
    /// Each context gets its own completion source, created with default options.
    /// </summary>
    public TaskCompletionSource<ITimeWeightedRoi[]> TaskCompletionSource { get; } = new();
}
