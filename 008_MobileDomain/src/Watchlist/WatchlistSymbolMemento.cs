/*
 * Persisted snapshot of a watchlist item's values, flattened to plain numbers so it can be stored
 * and passed back to the factory's CreateCachedSymbol. The parameterless constructor leaves every
 * number at zero and the name empty.
 */
namespace Mobile.Domain.Watchlist
{
    using Mobile.Domain.Symbols;
    using Mobile.Domain.Symbols.Quotes;
    using Mobile.Domain.Symbols.Trend;

    public class WatchlistSymbolMemento
    {
        public WatchlistSymbolMemento()
        {
            SymbolName = string.Empty;
        }

        /// <summary>
        /// Null quotes are not stored as null: their price stays 0, while Open keeps null. For
        /// example, a null low with a bid of 1.2345 gives Bid 1.2345 and Low 0. Status, daily
        /// change, directions and sort order are not set by this constructor.
        /// </summary>
        public WatchlistSymbolMemento(
            string symbolName,
            int digits,
            int pipPosition,
            Quote? ask,
            Quote? bid,
            Quote? high,
            Quote? low,
            decimal? open,
            long symbolId)
        {
            SymbolName = symbolName;
            Digits = digits;
            PipPosition = pipPosition;
            if (ask.HasValue)
            {
                Ask = ask.Value.Value;
            }

            if (bid.HasValue)
            {
                Bid = bid.Value.Value;
            }

            if (high.HasValue)
            {
                High = high.Value.Value;
            }

            if (low.HasValue)
            {
                Low = low.Value.Value;
            }

            Open = open;
            SymbolId = symbolId;
        }

        public SymbolState SymbolState { get; set; }

        public decimal DailyChangeInPips { get; set; }

        public decimal DailyChangeInPercentage { get; set; }

        public decimal High { get; set; }

        public decimal Bid { get; set; }

        public TrendDirection? BidDirection { get; set; }

        public decimal Low { get; set; }

        public decimal Ask { get; set; }

        public TrendDirection? AskDirection { get; set; }

        public decimal? Open { get; set; }

        public string SymbolName { get; set; }

        public int Digits { get; set; }

        public int PipPosition { get; set; }

        public int SortOrder { get; set; }

        public long SymbolId { get; set; }
    }
}
