/*
 * Singleton factory that builds a new Bbsp trading data provider for each target context it
 * receives. It holds no state of its own, so one instance serves every caller.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Trade.DataProvider;

[Export(typeof(IBbspTargetTradingDataProviderFactory), Kind = InstanceKind.Singleton)]
public class BbspTargetTradingDataProviderFactory : IBbspTargetTradingDataProviderFactory
{
    public ITargetTradingDataProvider Create(ITargetContext<Domain.Trading.Signals.Bbsp.IBbspTarget> targetContext)
    {
        return new BbspTargetTradingDataProvider(targetContext);
    }
}
