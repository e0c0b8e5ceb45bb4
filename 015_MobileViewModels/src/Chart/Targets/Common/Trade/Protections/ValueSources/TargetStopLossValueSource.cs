/*
 * Computes a stop-loss price bounded by the target's pivot price, from the price-limit source, the
 * target trading data and the trade side. Its invalidation handler calls Invalidate, so the value
 * is recalculated.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;

namespace Mobile.ViewModels.Chart.Targets.Common.Trade.Protections.ValueSources
{
    public partial class TargetStopLossValueSource : ValueSourcePerDependency<decimal?>, ITargetStopLossValueSource
    {
        private readonly IPriceLimitValueSource _priceLimitValueSource;
        private readonly ITargetTradingDataProvider _targetTradingDataProvider;
        private readonly IContext<TradeSide> _tradeSideContext;

        [SuppressMessage("Style", "IDE0051:Remove unused private members", Justification = "Used as a delegate")]
        private void PriceLimitsValueSourceOnInvalidated()
        {
            Invalidate();
        }

        /// <summary>
        /// The bounds run the opposite way to the LanmeTor source: a Buy takes the smaller of limit
        /// and pivot, and a Sell takes the larger. With a limit of 1.1950 and a pivot of 1.1900, a
        /// Buy gives 1.1900 and a Sell gives 1.1950. No pivot price gives null, and an unlisted
        /// side throws.
        /// </summary>
        protected override decimal? CalculateValue()
        {
            var priceLimitValue = _priceLimitValueSource.Value;
            var pivotPrice = _targetTradingDataProvider.PivotPrice;
            if (!pivotPrice.HasValue)
            {
                return null;
            }
            
            return _tradeSideContext.Value switch
            {
                TradeSide.Buy => Math.Min(priceLimitValue, pivotPrice.Value),
                TradeSide.Sell => Math.Max(priceLimitValue, pivotPrice.Value),
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
