/*
 * Declares a factory that builds the LanmeTor and stop-loss price sources from the same three
 * inputs: the symbol context, the trade side context and the target trading data provider.
 */
using Core.Container;
using Mobile.ViewModels.Controls.Protections.Validation.Price;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade.Protections.ValueSources
{
    public interface ITargetProtectionValueSourceFactory
    {
        ITargetLanmeTorValueSource CreateLanmeTor(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, ITargetTradingDataProvider targetTradingDataProvider);
        ITargetStopLossValueSource CreateStopLoss(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, ITargetTradingDataProvider targetTradingDataProvider);
    }
}
