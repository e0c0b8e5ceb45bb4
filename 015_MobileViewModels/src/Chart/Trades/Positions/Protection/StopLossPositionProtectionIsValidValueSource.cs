/*
 * Decides whether an edited stop-loss price is acceptable by running two checks in order, and both
 * must pass. The worse-Gsl validator first compares the edit with the position's current StopLoss
 * and the IsGuaranteed flag. The buy/sell validator then checks the price against the regular and
 * guaranteed limits for the trade side.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;
using Mobile.ViewModels.Controls.Protections.Validation.Price;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public partial class StopLossPositionProtectionIsValidValueSource : ValueSourcePerDependency<bool>, IProtectionIsValidValueSource
{
    private readonly IPriceLimitValueSource _guaranteedStopLossPriceLimitValueSource;
    private readonly IModifyPositionWorseGslValidator _modifyPositionWorseGslValidator;
    private readonly IProtectionPriceValueSource _protectionPriceValueSource;
    private readonly IStopLossBuySellPriceValidator _stopLossBuySellPriceValidator;
    private readonly IPriceLimitValueSource _stopLossPriceLimitValueSource;
    private readonly IStopLossPositionProtection _stopLossPositionProtection;
    private readonly IContext<TradeSide> _tradeSideContext;

    protected override bool CalculateValue()
    {
        var tradeSide = _tradeSideContext.Value;

        var stopLossValue = _protectionPriceValueSource.Value;
        var stopLossPriceLimit = _stopLossPriceLimitValueSource.Value;

        var guaranteedStopLossPriceLimit = _guaranteedStopLossPriceLimitValueSource.Value;

        if (stopLossValue == null)
        {
            // nothing to validate
            return true;
        }

        // shouldn't worse gsl position

        var gslGuaranteedStopLossOffset = _stopLossPositionProtection.Position.StopLoss;

        // The edited price goes in as a nullable decimal here but as a non-null decimal below,
        // which relies on the null case having already returned true.
        var gslIsValid = _modifyPositionWorseGslValidator.IsValid(
          tradeSide,
          gslGuaranteedStopLossOffset,
          _stopLossPositionProtection.IsGuaranteed,
          (decimal?)stopLossValue);

        if (!gslIsValid)
        {
            return false;
        }

        // Returns true only when no error comes back; a failed Gsl check has already returned
        // false before reaching this call.
        return _stopLossBuySellPriceValidator.GetErrorOrNull(
          tradeSide,
          _stopLossPositionProtection.IsGuaranteed,
          (decimal)stopLossValue,
          guaranteedStopLossPriceLimit,
          stopLossPriceLimit) == null;
    }
}
