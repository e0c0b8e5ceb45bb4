/*
 * Builds a copy of a symbol's market depth whose levels are stored relative to a spot price, then
 * moves those levels with the live bid or ask. On construction and on every update of the
 * underlying depth model, the list is rebuilt using the first underlying item's price as the spot.
 * Between depth updates, quote changes of the matching type replace the spot on every item, so the
 * whole book shifts without new depth data. Dispose must be called to detach both event handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    [Export(InstanceKind.MultipleInstances, typeof(IMarketDepthCachedModel))]
    public sealed class MarketDepthCachedModel : IMarketDepthCachedModel
    {
        private readonly IMarketDepthModel _originalMarketDepthModel;
        private readonly QuoteType _spotQuoteType;

        private readonly List<IMarketDepthCachedItemModel> _marketDepthItems = new();

        public MarketDepthCachedModel(IMarketDepthModel originalMarketDepthModel, MarketDepthQuoteType marketDepthQuoteType)
        {
            _originalMarketDepthModel = originalMarketDepthModel;
            // Any value other than Ask maps to Bid, so the spot follows the bid side by default.
            _spotQuoteType             = marketDepthQuoteType.ToQuoteType();

            SymbolModel.QuotesChanged    += OnQuotesChanged;
            _originalMarketDepthModel.MarketDepthUpdated += OnMarketDepthUpdated;

            InitializeMarketDepthItems();
        }

        private Quote? SpotQuote => _spotQuoteType switch
        {
            QuoteType.Ask => SymbolModel.Ask,
            _ => SymbolModel.Bid
        };

        public event Action? MarketDepthUpdated;

        public event Action? MarketDepthCleared;

        public IEnumerable<IMarketDepthItemModel> MarketDepthItems => _marketDepthItems;

        public ISymbol SymbolModel => _originalMarketDepthModel.SymbolModel;

        private void OnMarketDepthUpdated()
        {
            // Clearing first keeps the rebuild from appending to the stale items.
            _marketDepthItems.Clear();

            InitializeMarketDepthItems();

            MarketDepthUpdated.Raise();
        }

        private void InitializeMarketDepthItems()
        {
            if (_originalMarketDepthModel.MarketDepthItems.IsEmpty())
            {
                return;
            }

            // The first underlying item is the reference spot and every item keeps its distance to
            // it, so the first cached item starts with a delta of zero.
            var spotPrice = _originalMarketDepthModel.MarketDepthItems.First().Price;

            var models = _originalMarketDepthModel
                .MarketDepthItems
                .Select(model => new MarketDepthCachedItemModel(model.Volume, spotPrice, model.Price - spotPrice));

            _marketDepthItems.AddRange(models);
        }

        private void OnQuotesChanged(QuoteType quoteType) {
            // QuoteType is tested as bit flags, so a notification covering several types still
            // triggers an update when one of them matches.
            if ((quoteType & _spotQuoteType) != 0)
            {
                UpdateSpotQuote();
            }
        }

        private void UpdateSpotQuote()
        {
            // If the symbol has no current quote on the spot side, items keep their previous spot
            // and no event is raised.
            if (SpotQuote is not { } newSpotQuote)
            {
                return;
            }

            foreach (var item in _marketDepthItems)
            {
                item.SetCurrentSpotPrice(newSpotQuote);
            }

            MarketDepthUpdated.Raise();
        }

        public void Dispose()
        {
            SymbolModel.QuotesChanged   -= OnQuotesChanged;
            _originalMarketDepthModel.MarketDepthUpdated -= OnMarketDepthUpdated;
        }
    }
}
