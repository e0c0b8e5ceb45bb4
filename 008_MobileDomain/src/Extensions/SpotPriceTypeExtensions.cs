/*
 * Maps the Bid and Ask spot price types to the matching quote types. Any other value throws
 * ArgumentOutOfRangeException carrying that value.
 */
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Extensions
{
	public static class SpotPriceTypeExtensions
    {
        public static QuoteType ToQuoteType(this SpotPriceType spotPriceType)
        {
            switch (spotPriceType)
            {
                case SpotPriceType.Bid:
                    return QuoteType.Bid;
                case SpotPriceType.Ask:
                    return QuoteType.Ask;
                default:
                    throw new ArgumentOutOfRangeException(nameof(spotPriceType), spotPriceType, null);
            }
        }
    }
}
