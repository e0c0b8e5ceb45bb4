/*
 * Writable symbol quotes. Ask and bid are updated together with their trend direction, while open,
 * high and low are updated from plain decimals. It can also recalculate the spread, mark the
 * quotes as unsubscribed, and raise the change event with flags.
 */
using Mobile.Domain.Symbols.Trend;

namespace Mobile.Domain.Symbols.Quotes
{
    public interface IWritableSymbolQuotes : ISymbolQuotes
    {
        void RaiseQuotesChangedEvent(IQuoteChangedFlags quoteChangedFlags);

        void UpdateAsk(Quote newValue, TrendDirection trendDirection);

        void UpdateBid(Quote newValue, TrendDirection trendDirection);

        void UpdateOpen(decimal newValue);

        void UpdateHigh(decimal newValue);

        void UpdateLow(decimal newValue);

        void RecalculateSpread();

        void SetQuotesUnsubscribed();
    }
}
