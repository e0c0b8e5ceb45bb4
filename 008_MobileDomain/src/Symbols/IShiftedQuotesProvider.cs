/*
 * Spot quote lookup per symbol and price type. GetSpotQuote returns a nullable Quote, and
 * HasSpotQuote gives the same answer as a boolean check.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols
{
    public interface IShiftedQuotesProvider
    {
        Quote? GetSpotQuote(ISymbol symbol, SpotPriceType spotPriceType);

        bool HasSpotQuote(ISymbol symbol, SpotPriceType spotPriceType);
    }
}
