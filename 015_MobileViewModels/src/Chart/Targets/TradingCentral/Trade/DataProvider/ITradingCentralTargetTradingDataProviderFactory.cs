/*
 * Builds an ITargetTradingDataProvider from a Trading Central target context. The view models that
 * call it dispose the result themselves.
 */
using Core.Container;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.ViewModels.Chart.Targets.Common.Context;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Trade.DataProvider;

public interface ITradingCentralTargetTradingDataProviderFactory
{
    ITargetTradingDataProvider Create(ITargetContext<ITradingCentralTarget> targetContext);
}
