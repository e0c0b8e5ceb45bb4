namespace Mobile.Domain.Symbols.MarketDepth
{
    /// <summary>
    /// One entry of the order book as the server sends it: its id, price and size.
    /// </summary>
    public sealed class DepthQuote
    {
        public DepthQuote(ulong entryId, decimal price, decimal size)
        {
            EntryId = entryId;
            Price = price;
            Size = size;
        }

        public ulong EntryId { get; }

        public decimal Price { get; }

        public decimal Size { get; }

        public override string ToString() => $"{EntryId}: {Size} @ {Price}";
    }
}
