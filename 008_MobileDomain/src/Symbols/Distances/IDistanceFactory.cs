/*
 * Creates a Distance from a distance type, an amount and an optional quote.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.Distances
{
    public interface IDistanceFactory
    {
        Distance CreateDistance(SymbolDistanceType distanceType, decimal distance, Quote? price);
    }
}
