/*
 * Reports whether an edited LanmeTor price is acceptable. It reads the trade side, the edited
 * price and the allowed price limit, then asks the buy/sell validator for an error.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.PriceLimitValueSource;
using Mobile.ViewModels.Controls.Protections.Validation.Price;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public partial class LanmeTorPositionProtectionIsValidValueSource : ValueSourcePerDependency<bool>, IProtectionIsValidValueSource
{
    private readonly IProtectionPriceValueSource _protectionPriceValueSource;
    private readonly ILanmeTorBuySellPriceValidator _lanmeTorBuySellPriceValidator;
    private readonly IPriceLimitValueSource _lanmeTorPriceLimitValueSource;
    private readonly IContext<TradeSide> _tradeSideContext;

    protected override bool CalculateValue()
    {
        var tradeSide = _tradeSideContext.Value;

        var lanmeTorValue = _protectionPriceValueSource.Value;
        var validPriceLimit = _lanmeTorPriceLimitValueSource.Value;

        if (lanmeTorValue == null)
        {
            // nothing to validate
            return true;
        }

        // A null error means the price is valid, and any error makes the value false. The double
        // price is converted to decimal for the validator.
        return _lanmeTorBuySellPriceValidator.GetErrorOrNull(tradeSide, (decimal)lanmeTorValue, validPriceLimit) == null;
    }
}
