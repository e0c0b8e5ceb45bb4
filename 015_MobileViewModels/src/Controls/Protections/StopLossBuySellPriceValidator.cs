/*
 * Checks a stop-loss price against the ordinary stop-loss limit and, for guaranteed stops, also
 * against the guaranteed limit. It returns a localized message naming the broken limit, or null
 * when the price is acceptable.
 */
using System;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Controls.Protections;

public class StopLossBuySellPriceValidator : IStopLossBuySellPriceValidator
{
    public string GetErrorOrNull(TradeSide tradeSide,
                                 bool isGuaranteedStopLoss,
                                 decimal price,
                                 decimal guaranteedStopLossLimit,
                                 decimal stopLossLimit)
    {
        var priceLimit = GetPriceLimit(tradeSide, isGuaranteedStopLoss, price, guaranteedStopLossLimit, stopLossLimit);
        if (priceLimit == null)
            return null;

        return GetErrorMessage(tradeSide, priceLimit.Value);
    }

    private static string GetErrorMessage(TradeSide tradeSide, decimal priceLimit)
    {
        if (tradeSide == TradeSide.Buy)
            return string.Format(MobileStrings.ModifyPositionStopLossBuyValidationError_0, priceLimit);

        return string.Format(MobileStrings.ModifyPositionStopLossSellValidationError_0, priceLimit);
    }

    private static decimal? GetPriceLimit(TradeSide tradeSide,
                                          bool isGuaranteedStopLoss,
                                          decimal price,
                                          decimal guaranteedStopLossLimit,
                                          decimal stopLossLimit)
    {
        // The side rule is the reverse of the LanmeTor check: a buy fails at or above the limit, a
        // sell at or below it. For example, take a guaranteed buy with stopLossLimit 1.0950 and
        // guaranteed limit 1.0900. A price of 1.0960 breaks both limits, and 1.0900 is reported.
        var isStopLossError = tradeSide == TradeSide.Buy ? price >= stopLossLimit : price <= stopLossLimit;

        // With the flag off, the guaranteed limit is ignored, so the value passed for it has no
        // effect.
        var isGuaranteedStopLossError = isGuaranteedStopLoss
                                     && (tradeSide == TradeSide.Buy ? price >= guaranteedStopLossLimit : price <= guaranteedStopLossLimit);

        // When both limits are broken, the stricter one is reported: the lower for a buy, the higher for a sell.
        if (isStopLossError && isGuaranteedStopLossError)
            return tradeSide == TradeSide.Buy
                ? Math.Min(guaranteedStopLossLimit, stopLossLimit)
                : Math.Max(guaranteedStopLossLimit, stopLossLimit);

        if (isStopLossError)
            return stopLossLimit;

        if (isGuaranteedStopLossError)
            return guaranteedStopLossLimit;

        return null;
    }
}
