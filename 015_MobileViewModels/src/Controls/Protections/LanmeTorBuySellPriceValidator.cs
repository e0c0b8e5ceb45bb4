/*
 * Checks a LanmeTor price against a limit for the trade side. It returns a localized message
 * naming that limit when the price is on the wrong side, or null when the price is acceptable.
 */
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Controls.Protections;

public class LanmeTorBuySellPriceValidator : ILanmeTorBuySellPriceValidator
{
    public string GetErrorOrNull(TradeSide tradeSide, decimal price, decimal priceLimitFromValueSource)
    {
        var priceLimit = GetPriceLimit(tradeSide, price, priceLimitFromValueSource);
        if (priceLimit == null)
            return null;

        return GetErrorMessage(tradeSide, priceLimit.Value);
    }

    private static string GetErrorMessage(TradeSide tradeSide, decimal priceLimit)
    {
        if (tradeSide == TradeSide.Buy)
            return string.Format(MobileStrings.ModifyPositionLanmeTorBuyValidationError_0, priceLimit);

        return string.Format(MobileStrings.ModifyPositionLanmeTorSellValidationError_0, priceLimit);
    }

    private static decimal? GetPriceLimit(TradeSide tradeSide, decimal price, decimal priceLimit)
    {
        // A buy fails at or below the limit and a sell at or above it. For example, a buy with
        // limit 1.2000 and price 1.2000 fails and reports 1.2000.
        var isError = tradeSide == TradeSide.Buy ? price <= priceLimit : price >= priceLimit;
        if (isError)
            return priceLimit;
        return null;
    }
}
