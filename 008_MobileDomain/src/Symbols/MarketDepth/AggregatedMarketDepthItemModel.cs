/*
 * Groups the order book entries that share one price and sums their volumes whenever the total is
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth
{
    /// <summary>
    /// All order book entries at one price; Volume is their sum.
    /// </summary>
    public sealed class AggregatedMarketDepthItemModel : IAggregatedMarketDepthItemModel
    {
        private readonly List<MarketDepthItemModel> _items = new List<MarketDepthItemModel>();

        public AggregatedMarketDepthItemModel(Quote price)
        {
            Price = price;
        }

        public Quote Price { get; }

        /// <summary>
        /// Recomputed on every read: entries of 1.5 and 2 give 3.5, and an empty group gives 0.
        /// </summary>
        public decimal Volume => _items.Sum(item => item.Volume);

        public int Count => _items.Count;

        public void Add(MarketDepthItemModel item)
        {
            _items.Add(item);
        }

        public void Remove(MarketDepthItemModel item)
        {
            // Removes the first equal entry; an absent entry is ignored.
            _items.Remove(item);
        }
    }
}
