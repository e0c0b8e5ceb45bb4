/*
 * Derives a trend direction from an optional current quote and an optional new quote.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.Trend
{
    public interface ITrendDirectionCalculator
    {
        TrendDirection CalculateTrendDirection(Quote? currentQuote, Quote? newQuote);
    }
}
