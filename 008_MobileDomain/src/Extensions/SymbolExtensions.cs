/*
 * Reads a symbol's bid or ask quote, chosen by spot price type. The result is nullable because the
 * symbol's quote may be absent, and any other type throws.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Extensions
{
    public static class SymbolExtensions
    {
        public static Quote? GetSpotQuote(this ISymbol symbol, SpotPriceType spotPriceType)
        {
            switch (spotPriceType)
            {
                case SpotPriceType.Bid:
                    return symbol.Bid;

                case SpotPriceType.Ask:
                    return symbol.Ask;

                default:
                    throw new ArgumentOutOfRangeException(nameof(spotPriceType), spotPriceType, null);
            }
        }
    }
}
