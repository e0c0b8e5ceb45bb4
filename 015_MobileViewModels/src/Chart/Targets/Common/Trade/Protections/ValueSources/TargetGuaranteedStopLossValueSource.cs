/*
 * Computes a guaranteed stop-loss price for a market order from the target's pivot and from a
 * guaranteed price limit built for the symbol and trade side. It hooks Invalidate to changes in
 * the limit, the trading data and the trade side. Dispose removes those handlers and disposes only
 * the limit source, the one input it created itself.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;
using Mobile.ViewModels.Controls.Protections.Validation.Price;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade.Protections.ValueSources
{
    /// <summary>
    /// Guaranteed stop-loss price taken from the target's pivot, bounded by the guaranteed price
    /// limit on the losing side of the trade.
    /// </summary>
    public class TargetGuaranteedStopLossValueSource : ValueSourcePerDependency<decimal?>, ITargetGuaranteedStopLossValueSource
    {
        private readonly IPriceLimitValueSource _priceLimitValueSource;
        private readonly ITargetTradingDataProvider _targetTradingDataProvider;
        private readonly IContext<TradeSide> _tradeSideContext;

        public TargetGuaranteedStopLossValueSource(ISymbolContext symbolContext,
            ITargetTradingDataProvider targetTradingDataProvider,
            IGslPriceLimitValueSourceFactory gslPriceLimitValueSourceFactory,
            IContext<TradeSide> tradeSideContext)
        {
            _targetTradingDataProvider = targetTradingDataProvider;
            _tradeSideContext = tradeSideContext;
            _priceLimitValueSource = gslPriceLimitValueSourceFactory.CreateForMarketOrder(symbolContext, tradeSideContext);

            _priceLimitValueSource.Invalidated += Invalidate;
            _targetTradingDataProvider.Changed += Invalidate;
            _tradeSideContext.ValueChanged += Invalidate;
        }

        protected override decimal? CalculateValue()
        {
            var pivotPrice = _targetTradingDataProvider.PivotPrice;
            // No pivot means no price, and the limit is not read at all in that case.
            if (!pivotPrice.HasValue)
            {
                return null;
            }

            var priceLimitValue = _priceLimitValueSource.Value;
            // Example: Buy with limit 1.0950 and pivot 1.0980 gives 1.0950, and with pivot 1.0900
            // gives 1.0900; Sell takes the larger value, so a buy result is never above the limit
            // and a sell result never below it. Any other side throws.
            return _tradeSideContext.Value switch
            {
                TradeSide.Buy => Math.Min(priceLimitValue, pivotPrice.Value),
                TradeSide.Sell => Math.Max(priceLimitValue, pivotPrice.Value),
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        public override void Dispose()
        {
            _priceLimitValueSource.Invalidated -= Invalidate;
            _targetTradingDataProvider.Changed -= Invalidate;
            _tradeSideContext.ValueChanged -= Invalidate;
            _priceLimitValueSource.Dispose();
            base.Dispose();
        }
    }
}
