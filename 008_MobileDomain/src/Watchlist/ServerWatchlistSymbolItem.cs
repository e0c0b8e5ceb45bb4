/*
 * Wraps a live symbol as a watchlist item and copies each of its values into the watchlist cache
 * service as they change. The constructor builds daily-change and symbol-status value sources and
 * writes their current values to the cache. It then subscribes to the symbol's quote, direction
 * and readiness notifications and seeds the quote properties, whose private setters push each
 * non-null value to the cache. Later quote notifications update only the flagged quotes before
 * re-raising QuotesChanged. Direction and readiness changes re-raise the direction events and
 * cache the directions. Dispose detaches the handlers the constructor attached and disposes both
 * value sources.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Quotes.ValueSources;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Symbols.Trend;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Watchlist;

/// <summary>
/// Represent a <see cref="IWatchlistSymbolItem"/> created from a <see cref="ISymbol"/>.
/// </summary>
public sealed class ServerWatchlistSymbolItem :
    IWatchlistSymbolItem,
    IIsReadyChangedListener,
    IQuotesChangedListener
{
    /// <summary>
    /// Every value written here is keyed by this item instance, so the cache always gets the item,
    /// not its id.
    /// </summary>
    private readonly IWatchlistSymbolsCacheService _cacheService;
    private readonly ISymbol _symbolModel;
    private readonly IValueSourcePerDependency<ISymbolStatus> _symbolStatusValueSource;

    /// <summary>
    /// The quote fields hold the last non-null value seen, because every setter ignores null; a
    /// symbol that later reports no quote keeps the previous one here and in the cache.
    /// </summary>
    private Quote? _ask;

    private Quote? _bid;

    private Quote? _high;

    private Quote? _low;

    private decimal? _open;

    public ServerWatchlistSymbolItem(
        ISymbol symbolModel,
        ISymbolStatusValueSourceFactory symbolStatusValueSourceFactory,
        IPriceDeviationValueSourceFactory priceDeviationValueSourceFactory,
        IWatchlistSymbolsCacheService watchlistSymbolsCacheService)
    {
        _symbolModel = symbolModel;
        _cacheService = watchlistSymbolsCacheService;

        DailyChange = priceDeviationValueSourceFactory.CreateDailyChange(symbolModel);

        _symbolStatusValueSource = symbolStatusValueSourceFactory.CreateValueSource(symbolModel);

        // Both values are cached before any handler is attached, so the cache holds the daily
        // change and status even if no invalidation ever arrives.
        CacheDailyChange();
        CacheSymbolStatus();

        symbolModel.QuotesChangedEvent.AddListener(this, verifyListenerIsUnique: true);
        symbolModel.AskDirectionChanged += OnAskDirectionChanged;
        symbolModel.BidDirectionChanged += OnBidDirectionChanged;
        symbolModel.IsReadyChangedEvent.AddListener(this, verifyListenerIsUnique: true);

        // Assigning through the private setters also pushes each non-null quote to the cache.
        Bid = symbolModel.Bid;
        Ask = symbolModel.Ask;
        High = symbolModel.High;
        Low = symbolModel.Low;
        Open = symbolModel.Open;
        Id = symbolModel.Id;

        // The invalidation handlers are attached last, after the initial cache writes.
        DailyChange.Invalidated += OnDailyChangeInvalidated;
        _symbolStatusValueSource.Invalidated += OnSymbolStatusChanged;
    }

    /// <inheritdoc />
    public void OnIsReadyChanged(IReadyStatusProvider sender)
    {
        // A readiness change alters what AskDirection and BidDirection return (Same while not
        // ready), so both direction events are raised and both directions re-cached.
        OnAskDirectionChanged();
        OnBidDirectionChanged();
    }

    /// <inheritdoc />
    void IQuotesChangedListener.OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags)
    {
        // Only the flagged quotes are re-read; flags with just WasAskChanged set update Ask and
        // leave Bid, Low, High and Open untouched. QuotesChanged is raised after all fields are
        // assigned, so handlers see every updated value.
        if (quoteChangedFlags.WasAskChanged)
        {
            Ask = _symbolModel.Ask;
        }

        if (quoteChangedFlags.WasBidChanged)
        {
            Bid = _symbolModel.Bid;
        }

        if (quoteChangedFlags.WasLowChanged)
        {
            Low = _symbolModel.Low;
        }

        if (quoteChangedFlags.WasHighChanged)
        {
            High = _symbolModel.High;
        }

        if (quoteChangedFlags.WasOpenChanged)
        {
            Open = _symbolModel.Open;
        }

        QuotesChanged.Raise(quoteChangedFlags);
    }

    /// <inheritdoc />
    public Quote? Bid
    {
        get => _bid;
        private set
        {
            // A null value returns early: the stored quote and its cache entry stay as they were.
            if (!value.HasValue)
            {
                return;
            }

            _bid = value;

            // The cache receives the quote's inner decimal, not the quote itself.
            _cacheService.UpdateBid(this, _bid!.Value.Value);
        }
    }

    /// <inheritdoc />
    public Quote? Ask
    {
        get => _ask;
        private set
        {
            if (!value.HasValue)
            {
                return;
            }

            _ask = value;

            _cacheService.UpdateAsk(this, _ask!.Value.Value);
        }
    }

    /// <inheritdoc />
    public Quote? High
    {
        get => _high;
        private set
        {
            if (!value.HasValue)
            {
                return;
            }

            _high = value;

            _cacheService.UpdateHigh(this, _high!.Value.Value);
        }
    }

    /// <inheritdoc />
    public Quote? Low
    {
        get => _low;
        private set
        {
            if (!value.HasValue)
            {
                return;
            }

            _low = value;

            _cacheService.UpdateLow(this, _low!.Value.Value);
        }
    }

    /// <inheritdoc />
    public decimal? Open
    {
        get => _open;
        private set
        {
            if (!value.HasValue)
            {
                return;
            }

            _open = value;

            // Open is already a decimal, so it is passed as is; it is non-null here because of the
            // check above.
            _cacheService.UpdateOpen(this, _open);
        }
    }

    /// <inheritdoc />
    public string Name => _symbolModel.Name;

    /// <inheritdoc />
    public IValueSourcePerDependency<PriceDeviation?> DailyChange { get; }

    /// <inheritdoc />
    public SymbolState SymbolState => _symbolStatusValueSource.Value.SymbolState;

    /// <inheritdoc />
    public event Action? SymbolStateChanged;

    /// <inheritdoc />
    public TrendDirection AskDirection => _symbolModel.IsReady ? _symbolModel.AskDirection : TrendDirection.Same;

    /// <inheritdoc />
    public TrendDirection BidDirection => _symbolModel.IsReady ? _symbolModel.BidDirection : TrendDirection.Same;

    /// <inheritdoc />
    public DigitsInfo DigitsInfo => _symbolModel.DigitsInfo;

    /// <inheritdoc />
    public int SortOrder { get; set; }

    /// <inheritdoc />
    public long Id { get; }

    /// <inheritdoc />
    public event Action<IQuoteChangedFlags>? QuotesChanged;

    /// <inheritdoc />
    public event Action? AskDirectionChanged;

    /// <inheritdoc />
    public event Action? BidDirectionChanged;

    /// <inheritdoc />
    public ISymbol? TryGetSymbolModel() => _symbolModel;

    /// <summary>
    /// A daily-change invalidation only refreshes the cache; this item raises no event for it, as
    /// callers read DailyChange directly.
    /// </summary>
    private void OnDailyChangeInvalidated() => CacheDailyChange();

    /// <summary>
    /// The cache is updated before SymbolStateChanged is raised, so both show the same state when
    /// handlers run.
    /// </summary>
    private void OnSymbolStatusChanged()
    {
        CacheSymbolStatus();

        SymbolStateChanged.Raise();
    }

    private void CacheSymbolStatus()
    {
        _cacheService.UpdateSymbolStatus(this, SymbolState);
    }

    private void CacheDailyChange()
    {
        // A null daily change skips the write, leaving the last cached pips and percentage in
        // place.
        if (!DailyChange.Value.HasValue)
        {
            return;
        }

        var priceDeviation = DailyChange.Value.Value;

        _cacheService.UpdateDailyChange(
            this,
            priceDeviation.PriceDeviationInPips,
            priceDeviation.PriceDeviationInPercentage);
    }

    /// <summary>
    /// The event is raised first, then the readiness-gated direction is cached; while the symbol is
    /// not ready, TrendDirection.Same is written.
    /// </summary>
    private void OnBidDirectionChanged()
    {
        BidDirectionChanged.Raise();

        _cacheService.UpdateBidDirection(
            watchlistSymbolItem: this,
            bidDirection: BidDirection);
    }

    private void OnAskDirectionChanged()
    {
        AskDirectionChanged.Raise();

        _cacheService.UpdateAskDirection(
            watchlistSymbolItem: this,
            askDirection: AskDirection);
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // These lines undo the constructor's subscriptions one for one.
        _symbolModel.QuotesChangedEvent.RemoveListener(this);
        _symbolModel.AskDirectionChanged -= OnAskDirectionChanged;
        _symbolModel.BidDirectionChanged -= OnBidDirectionChanged;
        _symbolModel.IsReadyChangedEvent.RemoveListener(this);

        DailyChange.Invalidated -= OnDailyChangeInvalidated;
        _symbolStatusValueSource.Invalidated -= OnSymbolStatusChanged;

        // Both value sources were created in the constructor for this item and are disposed only
        // after their handlers are removed.
        DailyChange.Dispose();
        _symbolStatusValueSource.Dispose();
    }
}
