/*
 * Spot quote for one symbol id, in which every price and the timestamp may be absent (null).
 */
namespace Mobile.Domain.Symbols.Quotes
{
    public interface ISpotQuote
    {
        long SymbolId { get; }
        decimal ?Ask { get; }
        decimal ?Bid { get; }
        decimal ?Open { get; }
        decimal ?High { get; }
        decimal ?Low { get; }
        long ?Timestamp { get; }
    }
}
