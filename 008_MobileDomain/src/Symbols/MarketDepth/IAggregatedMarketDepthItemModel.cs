/*
 * Market depth item that aggregates MarketDepthItemModel entries through Add and Remove and
 * reports their Count.
 */
namespace Mobile.Domain.Symbols.MarketDepth
{
    public interface IAggregatedMarketDepthItemModel : IMarketDepthItemModel
    {
        int Count { get; }

        void Add(MarketDepthItemModel item);

        void Remove(MarketDepthItemModel item);
    }
}
