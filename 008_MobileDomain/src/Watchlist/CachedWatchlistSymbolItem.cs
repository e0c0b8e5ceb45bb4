/*
 * Represents a watchlist row backed by cached data. Name, id, state, sort order and a fixed daily
 * change come from the constructor. Bid, ask, high, low, open, trend directions and digits are
 * read live from the supplied ISymbolQuotes. The item forwards the quotes object's quote-change
 * notifications and its ask and bid direction events as its own events. These subscriptions are
 * made in the constructor and are released only by Dispose. TryGetSymbolModel always returns null
 * because no symbol model is attached.
 */
#nullable enable
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Trend;
using Mobile.Domain.ValueSources;
using System;

namespace Mobile.Domain.Watchlist
{
    public sealed class CachedWatchlistSymbolItem : IWatchlistSymbolItem, IQuotesChangedListener
    {
        private readonly ISymbolQuotes _symbolQuotes;

        public CachedWatchlistSymbolItem(string name,
                                         long id,
                                         SymbolState symbolState,
                                         decimal dailyChangeInPips,
                                         decimal dailyChangeInPercentage,
                                         int sortOrder,
                                         ISymbolQuotes symbolQuotes)
        {
            _symbolQuotes = symbolQuotes;
            Name = name;
            Id = id;
            // The daily change is wrapped once and never updated. For example, pips 12.5 and
            // percentage 0.8 are reported for the item's whole lifetime, whatever the live quotes
            // do.
            DailyChange = new ConstantValueSource<PriceDeviation?>(new PriceDeviation(dailyChangeInPips, dailyChangeInPercentage));
            SymbolState = symbolState;
            SortOrder = sortOrder;

            // Registers this item as a quotes listener so OnQuotesChanged below can forward each
            // change as QuotesChanged.
            _symbolQuotes.QuotesChangedEvent.AddListener(this, true);
            _symbolQuotes.AskDirectionChanged += RaiseAskDirectionChanged;
            _symbolQuotes.BidDirectionChanged += RaiseBidDirectionChanged;
        }

        public event Action? AskDirectionChanged;
        public event Action? BidDirectionChanged;
        public event Action<IQuoteChangedFlags>? QuotesChanged;

        public Quote? Bid => _symbolQuotes.Bid;

        public Quote? Ask => _symbolQuotes.Ask;

        public Quote? High => _symbolQuotes.High;

        public Quote? Low => _symbolQuotes.Low;

        public decimal? Open => _symbolQuotes.Open;

        public TrendDirection AskDirection => _symbolQuotes.AskDirection;

        public TrendDirection BidDirection => _symbolQuotes.BidDirection;

        public DigitsInfo DigitsInfo => _symbolQuotes.DigitsInfo;

        public string Name { get; }

        public IValueSourcePerDependency<PriceDeviation?> DailyChange { get; }

        public SymbolState SymbolState { get; }

        /// <summary>
        /// SymbolState is fixed at construction and nothing in this class raises this event.
        /// </summary>
        public event Action? SymbolStateChanged;


        /// <summary>
        /// The only mutable member; callers may reorder the item after creation.
        /// </summary>
        public int SortOrder { get; set; }

        public long Id { get; }

        /// <summary>
        /// Explicit implementation, so the forwarding runs only when the item is used through
        /// IQuotesChangedListener, which is how the quotes event calls it.
        /// </summary>
        void IQuotesChangedListener.OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags) => QuotesChanged.Raise(quoteChangedFlags);

        public ISymbol? TryGetSymbolModel() => null;

        private void RaiseAskDirectionChanged() => AskDirectionChanged.Raise();

        private void RaiseBidDirectionChanged() => BidDirectionChanged.Raise();

        /// <summary>
        /// Mirrors the three constructor subscriptions; without it the quotes object keeps the item
        /// registered.
        /// </summary>
        public void Dispose()
        {
            _symbolQuotes.QuotesChangedEvent.RemoveListener(this);
            _symbolQuotes.AskDirectionChanged -= RaiseAskDirectionChanged;
            _symbolQuotes.BidDirectionChanged -= RaiseBidDirectionChanged;
        }
    }
}
