namespace Mobile.Domain.Symbols.Trend
{
    /// <summary>
    /// Direction of a price move: Up when the new quote is higher, Down when lower, Same when
    /// equal or when either quote is missing.
    /// </summary>
    public static class StaticTrendDirectionCalculator
    {
        public static TrendDirection CalculateTrendDirection(Quotes.Quote? currentQuote, Quotes.Quote? newQuote)
        {
            if (currentQuote is not { } current || newQuote is not { } next)
            {
                return TrendDirection.Same;
            }

            if (next.Value > current.Value)
            {
                return TrendDirection.Up;
            }

            return next.Value < current.Value ? TrendDirection.Down : TrendDirection.Same;
        }
    }
}
