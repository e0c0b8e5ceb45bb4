using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth
{
    /// <summary>
    /// A single order book entry: volume at a price, identified by the server's entry id.
    /// </summary>
    public sealed class MarketDepthItemModel : IMarketDepthItemModel
    {
        public MarketDepthItemModel(decimal volume, Quote price, ulong entryId)
        {
            Volume = volume;
            Price = price;
            EntryId = entryId;
        }

        public decimal Volume { get; }

        public Quote Price { get; }

        public ulong EntryId { get; }
    }
}
