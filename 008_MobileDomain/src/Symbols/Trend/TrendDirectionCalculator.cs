/*
 * Injectable wrapper that forwards quote-to-trend calculation to StaticTrendDirectionCalculator.
 */
using Core.Container;

namespace Mobile.Domain.Symbols.Trend
{
    [Export(typeof(ITrendDirectionCalculator))]
    public class TrendDirectionCalculator : ITrendDirectionCalculator
    {
        public TrendDirection CalculateTrendDirection(Quotes.Quote? currentQuote, Quotes.Quote? newQuote)
        {
            return StaticTrendDirectionCalculator.CalculateTrendDirection(currentQuote, newQuote);
        }
    }
}
