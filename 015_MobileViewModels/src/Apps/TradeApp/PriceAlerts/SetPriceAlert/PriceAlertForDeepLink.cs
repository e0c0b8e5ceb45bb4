/*
 * Builds a deep-link price alert from a stored alert by copying its symbol, condition, price and
 * message, and by translating its quote type into a spot price type.
 */
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;

namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;

internal record PriceAlertForDeepLink(
    string SymbolName,
    SpotPriceType SpotPriceType,
    ConditionType ConditionType,
    decimal SpotPrice,
    string Comment
) : IPriceAlertForDeepLink
{
    public PriceAlertForDeepLink(IPriceAlert priceAlert) : this(priceAlert.SymbolName,
        GetSpotPriceType(priceAlert.QuoteType),
        priceAlert.ConditionType,
        priceAlert.Price,
        priceAlert.AlertMessage)
    {
    }

    private static SpotPriceType GetSpotPriceType(QuoteType priceAlertQuoteType)
    {
        // Only Bid maps to Bid. Every other QuoteType value falls back to Ask.
        return priceAlertQuoteType switch
        {
            QuoteType.Bid => SpotPriceType.Bid,
            _ => SpotPriceType.Ask,
        };
    }
}
