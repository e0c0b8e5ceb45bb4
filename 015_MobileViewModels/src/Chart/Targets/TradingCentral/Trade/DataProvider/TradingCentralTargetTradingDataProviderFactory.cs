/*
 * Creates a trading data provider for a TradingCentral target context; it holds no state, so one
 * exported instance can serve every caller.
 */
using Core.Container;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Trade.DataProvider;

/// <summary> Factory class for <see cref="TradingCentralTargetTradingDataProvider" /> </summary>
[Export(InstanceKind.release, typeof(ITradingCentralTargetTradingDataProviderFactory))]
public class TradingCentralTargetTradingDataProviderFactory : ITradingCentralTargetTradingDataProviderFactory
{
    /// <summary>
    /// Each call returns a new provider bound to the given context.
    /// </summary>
    public ITargetTradingDataProvider Create(ITargetContext<ITradingCentralTarget> targetContext) => new TradingCentralTargetTradingDataProvider(targetContext);
}
