/*
 * An immutable snapshot of one symbol's spot prices. Every price and the timestamp are nullable
 * and are set once in the constructor, while the symbol id is always present.
 */
namespace Mobile.Domain.Symbols.Quotes;

public class SpotQuote : ISpotQuote
{
    public SpotQuote(long symbolId, decimal? ask, decimal? bid, decimal? open, decimal? high,
        decimal? low, long? timestamp)
    {
        Low = low;
        Timestamp = timestamp;
        High = high;
        Open = open;
        SymbolId = symbolId;
        Ask = ask;
        Bid = bid;
    }

    public long SymbolId { get; }
    public decimal? Ask { get; }
    public decimal? Bid { get; }
    public decimal? Open { get; }
    public decimal? High { get; }
    public decimal? Low { get; }
    public long? Timestamp { get; }
}
