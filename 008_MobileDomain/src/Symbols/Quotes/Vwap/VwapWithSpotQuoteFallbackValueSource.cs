using System;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.Vwap;

/// <summary>
/// The price one side of the market depth gives the size (its volume-weighted average over the
/// book); while the book is empty or the volume unknown, the symbol's spot quote of that side.
/// Holds a depth subscription of the symbol until disposed. A UI thread source, as the
/// context-aware wrapper that makes it: the subscription, the book and the quotes are the main
/// thread's, so they are taken, followed and priced there, and each price is handed to the UI thread.
/// </summary>
public sealed class VwapWithSpotQuoteFallbackValueSource : ValueSourcePerDependency<Quote?>, IQuotesChangedListener
{
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly MarketDepthQuoteType _marketDepthQuoteType;
    private readonly ISymbol _symbol;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    private readonly IVwapCalculationService _vwapCalculationService;
    private IMarketDepthItemsSource _marketDepth;
    private Quote? _quote;
    private ISubscription _subscription;
    private IValueSourcePerDependency<decimal?> _volume;

    public VwapWithSpotQuoteFallbackValueSource(ISymbol symbol,
        MarketDepthQuoteType marketDepthQuoteType,
        Func<ISubscription> subscribe,
        Func<IMarketDepthItemsSource> getMarketDepth,
        Func<IValueSourcePerDependency<decimal?>> createVolume,
        IVwapCalculationService vwapCalculationService,
        IMainThreadDispatcher mainThreadDispatcher,
        IUIThreadDispatcher uiThreadDispatcher)
        : base(ThreadKind.UI)
    {
        _symbol = symbol;
        _marketDepthQuoteType = marketDepthQuoteType;
        _vwapCalculationService = vwapCalculationService;
        _mainThreadDispatcher = mainThreadDispatcher;
        _uiThreadDispatcher = uiThreadDispatcher;

        _mainThreadDispatcher.ExecuteAsync(() =>
        {
            _subscription = subscribe();
            _marketDepth = getMarketDepth();
            _volume = createVolume();
            _marketDepth.MarketDepthUpdated += OnChanged;
            _marketDepth.MarketDepthCleared += OnChanged;
            _volume.Invalidated += OnChanged;
            _symbol.QuotesChangedEvent.AddListener(this);
            OnChanged();
        }, nameof(VwapWithSpotQuoteFallbackValueSource));
    }

    public void OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags) => OnChanged();

    private void OnChanged()
    {
        var vwap = _volume.Value is { } volume
            ? _vwapCalculationService.CalculateVwap(volume, _symbol.DigitsInfo, _marketDepth.MarketDepthItems)
            : null;
        var quote = vwap ?? (_marketDepthQuoteType == MarketDepthQuoteType.Ask ? _symbol.Ask : _symbol.Bid);
        _uiThreadDispatcher.ExecuteAsync(() =>
        {
            _quote = quote;
            Invalidate();
        }, nameof(VwapWithSpotQuoteFallbackValueSource) + "." + nameof(Invalidate));
    }

    protected override Quote? CalculateValue() => _quote;

    public override void Dispose()
    {
        _mainThreadDispatcher.ExecuteAsync(() =>
        {
            _symbol.QuotesChangedEvent.RemoveListener(this);
            _volume.Invalidated -= OnChanged;
            _marketDepth.MarketDepthUpdated -= OnChanged;
            _marketDepth.MarketDepthCleared -= OnChanged;
            _volume.Dispose();
            _subscription.Unsubscribe();
        }, nameof(VwapWithSpotQuoteFallbackValueSource) + "." + nameof(Dispose));
        base.Dispose();
    }
}
