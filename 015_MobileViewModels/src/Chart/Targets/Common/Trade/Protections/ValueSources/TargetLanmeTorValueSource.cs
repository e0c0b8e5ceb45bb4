/*
 * Computes a target-aware LanmeTor price from a price-limit value source, the target trading data
 * and the trade side. Its handler for the limit source's invalidation calls Invalidate, so the
 * value is recalculated.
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
    public partial class TargetLanmeTorValueSource : ValueSourcePerDependency<decimal?>, ITargetLanmeTorValueSource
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
        /// A Buy takes the larger of the limit and the target price, and a Sell takes the smaller.
        /// With a limit of 1.2000 and a target of 1.2050, a Buy gives 1.2050 and a Sell gives
        /// 1.2000. Without a target price the result is null, and any other side throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        protected override decimal? CalculateValue()
        {
            var priceLimitValue = _priceLimitValueSource.Value;
            var targetPrice = _targetTradingDataProvider.TargetPrice;
            if (!targetPrice.HasValue)
            {
                return null;
            }

            return _tradeSideContext.Value switch
            {
                TradeSide.Buy => Math.Max(priceLimitValue, targetPrice.Value),
                TradeSide.Sell => Math.Min(priceLimitValue, targetPrice.Value),
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
