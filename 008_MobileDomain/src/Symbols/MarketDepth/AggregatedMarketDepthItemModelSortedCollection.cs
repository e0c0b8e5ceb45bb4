using System.Collections.Generic;

namespace Mobile.Domain.Symbols.MarketDepth
{
    /// <summary>
    /// Order book entries grouped by price, one aggregated item a price, kept in the order of the
    /// prices comparer. Entries are found again by their entry id.
    /// </summary>
    public sealed class AggregatedMarketDepthItemModelSortedCollection
    {
        private readonly SortedList<decimal, AggregatedMarketDepthItemModel> _itemsByPrice;
        private readonly Dictionary<ulong, MarketDepthItemModel> _itemsById = new Dictionary<ulong, MarketDepthItemModel>();

        public AggregatedMarketDepthItemModelSortedCollection(IComparer<decimal> pricesComparer)
        {
            _itemsByPrice = new SortedList<decimal, AggregatedMarketDepthItemModel>(pricesComparer ?? Comparer<decimal>.Default);
        }

        public IEnumerable<IMarketDepthItemModel> Items => _itemsByPrice.Values;

        public bool HasItems => _itemsByPrice.Count > 0;

        public void Add(MarketDepthItemModel item)
        {
            // An entry sent again under a known id replaces the old one.
            Remove(item.EntryId);

            var price = item.Price.Value;
            if (!_itemsByPrice.TryGetValue(price, out var aggregated))
            {
                aggregated = new AggregatedMarketDepthItemModel(item.Price);
                _itemsByPrice.Add(price, aggregated);
            }

            aggregated.Add(item);
            _itemsById[item.EntryId] = item;
        }

        /// <summary>
        /// Removes the entry with the id and returns it, or null when the id is unknown.
        /// </summary>
        public MarketDepthItemModel Remove(ulong entryId)
        {
            if (!_itemsById.Remove(entryId, out var item))
            {
                return null;
            }

            var price = item.Price.Value;
            if (_itemsByPrice.TryGetValue(price, out var aggregated))
            {
                aggregated.Remove(item);
                if (aggregated.Count == 0)
                {
                    _itemsByPrice.Remove(price);
                }
            }

            return item;
        }

        public void Clear()
        {
            _itemsByPrice.Clear();
            _itemsById.Clear();
        }
    }
}
