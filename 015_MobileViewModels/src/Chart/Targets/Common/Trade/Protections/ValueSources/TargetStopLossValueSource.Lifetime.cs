/*
 * Wires the stop loss value source to the events that change its value and unwires them on
 * Dispose. The constructor asks the stop loss factory for a market-order price limit source, which
 * this instance owns. The target data provider and side context belong to the caller. A new limit,
 * a target change and a side switch all go to one handler, PriceLimitsValueSourceOnInvalidated, so
 * every kind of change takes the same recalculation path.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Controls.Protections.Validation.Price;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade.Protections.ValueSources
{
    public partial class TargetStopLossValueSource
    {
        /// <summary>
        /// The price limit is the one of a market order for the symbol and side; the value is
        /// recalculated when the limit or the target's data change.
        /// </summary>
        public TargetStopLossValueSource(ISymbolContext symbolContext,
            ITargetTradingDataProvider targetTradingDataProvider,
            IStopLossPriceLimitValueSourceFactory priceLimitValueSourceFactory,
            IContext<TradeSide> tradeSideContext)
        {
            _targetTradingDataProvider = targetTradingDataProvider;
            _tradeSideContext = tradeSideContext;
            // The limit source shares this instance's side context, so both see the same side when
            // it flips.
            _priceLimitValueSource = priceLimitValueSourceFactory.CreateForMarketOrder(symbolContext, tradeSideContext);

            _priceLimitValueSource.Invalidated += PriceLimitsValueSourceOnInvalidated;
            _targetTradingDataProvider.Changed += PriceLimitsValueSourceOnInvalidated;
            // A side change on its own also triggers recalculation.
            _tradeSideContext.ValueChanged += PriceLimitsValueSourceOnInvalidated;
        }

        public override void Dispose()
        {
            // Only the limit source is disposed; the data provider and side context are handed in
            // and outlive this instance.
            _priceLimitValueSource.Invalidated -= PriceLimitsValueSourceOnInvalidated;
            _targetTradingDataProvider.Changed -= PriceLimitsValueSourceOnInvalidated;
            _tradeSideContext.ValueChanged -= PriceLimitsValueSourceOnInvalidated;
            _priceLimitValueSource.Dispose();
            base.Dispose();
        }
    }
}
