/*
 * Decides whether the protection price currently on a protection price value source passes the
 * buy/sell price validator for its protection kind. Both sources treat a missing price as valid.
 * Otherwise they report valid only when the validator returns no error.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Controls;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;
using Mobile.ViewModels.Controls.Protections.Validation.Price;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    public partial class StopLossPendingOrderProtectionIsValidValueSource : ValueSourcePerDependency<bool>, IProtectionIsValidValueSource
    {
        /// <summary>
        /// Limit for a guaranteed stop loss. The validator receives it alongside the ordinary
        /// stop-loss limit and the IsGuaranteed flag.
        /// </summary>
        private readonly IPriceLimitValueSource _guaranteedStopLossPriceLimitValueSource;
        private readonly IProtectionPriceValueSource _protectionPriceValueSource;
        private readonly IStopLossBuySellPriceValidator _stopLossBuySellPriceValidator;
        private readonly IPriceLimitValueSource _stopLossPriceLimitValueSource;
        private readonly IStopLossProtection _orderStopLossProtection;
        private readonly IContext<TradeSide> _tradeSideContext;

        protected override bool CalculateValue()
        {
            var protectionPrice = _protectionPriceValueSource.Value;
            // With no protection price there is nothing to validate, so the result is true.
            if (protectionPrice == null) return true;

            // Validator arguments are the trade side from the context, the guaranteed flag, the
            // price converted from double to decimal, then the guaranteed and ordinary limits. A
            // non-null error result means invalid.
            var isValid = _stopLossBuySellPriceValidator
                    .GetErrorOrNull(
                        _tradeSideContext.Value,
                        _orderStopLossProtection.IsGuaranteed,
                        (decimal) protectionPrice.Value,
                        _guaranteedStopLossPriceLimitValueSource.Value,
                        _stopLossPriceLimitValueSource.Value).IsNull()
                ;

            return isValid;
        }
    }

    public partial class LanmeTorPendingOrderProtectionIsValidValueSource : ValueSourcePerDependency<bool>, IProtectionIsValidValueSource
    {
        private readonly IEntryPriceContextDisposable _entryPriceContextDisposable;
        private readonly IProtectionPriceValueSource _protectionPriceValueSource;
        private readonly ILanmeTorBuySellPriceValidator _lanmeTorBuySellPriceValidator;
        private readonly IPriceLimitValueSource _lanmeTorPriceLimitValueSource;
        private readonly IContext<TradeSide> _tradeSideContext;

        protected override bool CalculateValue()
        {
            var protectionPrice = _protectionPriceValueSource.Value;
            if (protectionPrice == null) return true;
            
            // Same rule as the stop-loss source, but with a single LanmeTor limit and no
            // guaranteed flag.
            var isValid = _lanmeTorBuySellPriceValidator.GetErrorOrNull(_tradeSideContext.Value, (decimal)protectionPrice.Value, _lanmeTorPriceLimitValueSource.Value).IsNull();

            return isValid;
        }
    }
}
