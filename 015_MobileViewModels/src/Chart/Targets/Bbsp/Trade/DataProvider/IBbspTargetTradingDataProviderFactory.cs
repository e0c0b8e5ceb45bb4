/*
 * Declares a factory that builds a generic target trading data provider from a context carrying a
 * Bbsp target.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Trade.DataProvider;

public interface IBbspTargetTradingDataProviderFactory
{
    ITargetTradingDataProvider Create(ITargetContext<Domain.Trading.Signals.Bbsp.IBbspTarget> targetContext);
}
