/*
 * Holds a symbol's order book as a sorted collection ordered by the given price comparer, and
 * applies incremental depth events to it. Each event removes listed entries, replaces resent ones
 * and adds new ones, raising MarketDepthUpdated only when some entry was actually touched. The
 * largest volume is computed lazily and cached until the next change or clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools;
using Core.Tools.Extensions;

namespace Mobile.Domain.Symbols.MarketDepth
{
    public sealed class MarketDepthModel : IUpdateableMarketDepthModel
    {
        private readonly AggregatedMarketDepthItemModelSortedCollection _aggregatedMarketDepthItemModelSortedCollection;

        private decimal? _maxVolume;

        public MarketDepthModel(ISymbol symbolModel, IComparer<decimal> pricesComparer)
        {
            SymbolModel = symbolModel;

            _aggregatedMarketDepthItemModelSortedCollection = new AggregatedMarketDepthItemModelSortedCollection(pricesComparer);
        }

        public event Action? MarketDepthUpdated;

        public event Action? MarketDepthCleared;

        /// <summary>
        /// When the book is empty CalculateMaxVolume returns null, so ??= stores nothing and the
        /// check runs again on each read.
        /// </summary>
        public decimal? MaxVolume => _maxVolume ??= CalculateMaxVolume();

        public ISymbol SymbolModel { get; }

        public IEnumerable<IMarketDepthItemModel> MarketDepthItems => _aggregatedMarketDepthItemModelSortedCollection.Items;

        public void ClearMarketDepth()
        {
            _aggregatedMarketDepthItemModelSortedCollection.Clear();

            InvalidateMaxVolume();

            MarketDepthCleared.Raise();
        }

        public void UpdateMarketDepth(DepthEvent depthEvent)
        {
            var changedPrices = new HashSet<decimal>();

            DeleteEntries(depthEvent.DeletedEntriesIds, changedPrices);
            // Removing the ids of incoming entries first makes a resent entry replace its old
            // version instead of being added twice.
            DeleteEntries(depthEvent.NewEntries.Select(quote => quote.EntryId), changedPrices);

            AddNewEntries(depthEvent.NewEntries, changedPrices);

            // The collected prices are only counted: an event whose deleted ids match nothing and
            // that has no new entries raises nothing.
            if (changedPrices.Count > 0)
            {
                InvalidateMaxVolume();

                MarketDepthUpdated.Raise();
            }
        }

        private decimal? CalculateMaxVolume()
        {
            if (!_aggregatedMarketDepthItemModelSortedCollection.HasItems)
            {
                return null;
            }

            return _aggregatedMarketDepthItemModelSortedCollection.Items.Max(model => model.Volume);
        }

        private void InvalidateMaxVolume() => _maxVolume = null;

        private void AddNewEntries(IEnumerable<DepthQuote> newEntries, ISet<decimal> changedPrices)
        {
            foreach (var entry in newEntries)
            {
                var price = entry.Price;

                // The raw price is wrapped with the symbol's digits info before it becomes an
                // item.
                var marketDepthPrice = new Quotes.Quote(SymbolModel.DigitsInfo, price);

                var newItem = new MarketDepthItemModel(entry.Size, marketDepthPrice, entry.EntryId);

                _aggregatedMarketDepthItemModelSortedCollection.Add(newItem);

                changedPrices.Add(price);
            }
        }

        private void DeleteEntries(IEnumerable<ulong>? ids, ISet<decimal> changedPrices)
        {
            if (ids == null)
            {
                return;
            }

            foreach (var id in ids)
            {
                var modelToRemove = _aggregatedMarketDepthItemModelSortedCollection.Remove(id);

                if (modelToRemove != null)
                {
                    changedPrices.Add(modelToRemove.Price!.Value);
                }
            }
        }
    }
}
