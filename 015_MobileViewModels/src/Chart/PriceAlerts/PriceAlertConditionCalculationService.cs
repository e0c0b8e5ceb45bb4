using Core.Container;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Chart.PriceAlerts;

[Export(InstanceKind.Singleton, typeof(IPriceAlertConditionCalculationService))]
public class PriceAlertConditionCalculationService : IPriceAlertConditionCalculationService
{
    /// <summary>
    /// A price at or above the current quote waits for the market to rise to it, a price below
    /// waits for it to fall.
    /// </summary>
    public ConditionType? Calculate(decimal price, ISymbol symbol, QuoteType quoteType)
    {
        decimal? currentPrice = GetCurrentPrice(symbol, quoteType);
        if (currentPrice == null)
        {
            return null;
        }

        return price >= currentPrice.Value ? ConditionType.GreaterOrEqual : ConditionType.LessOrEqual;
    }

    private static decimal? GetCurrentPrice(ISymbol symbol, QuoteType quoteType)
    {
        return quoteType switch
        {
            QuoteType.Bid => symbol.Bid?.Value,
            QuoteType.Ask => symbol.Ask?.Value,
            QuoteType.High => symbol.High?.Value,
            QuoteType.Low => symbol.Low?.Value,
            QuoteType.Open => symbol.Open,
            _ => null
        };
    }
}
