
/*
 * Maps a market depth side to the quote type it follows: Ask maps to Ask, and every other value,
 * including any unknown one, maps to Bid.
 */
namespace Mobile.Domain.Symbols.MarketDepth
{
    public static class MarketDepthQuoteTypeExtensions
    {
        public static QuoteType ToQuoteType(this MarketDepthQuoteType marketDepthQuoteType)
            => marketDepthQuoteType switch {
                MarketDepthQuoteType.Ask => QuoteType.Ask,
                _ => QuoteType.Bid
            };
    }
}
