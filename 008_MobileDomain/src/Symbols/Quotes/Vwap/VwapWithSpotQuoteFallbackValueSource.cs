using System;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.Vwap;

/// <summary>
/// The price one side of the market depth gives the size (its volume-weighted average over the
/// book); while the book is empty or the volume unknown, the symbol's spot quote of that side.
/// Holds a depth subscription of the symbol until disposed.
/// </summary>
public sealed class VwapWithSpotQuoteFallbackValueSource : ValueSourcePerDependency<Quote?>, IQuotesChangedListener
{
    private readonly IMarketDepthItemsSource _marketDepth;
    private readonly MarketDepthQuoteType _marketDepthQuoteType;
    private readonly ISubscription _subscription;
    private readonly ISymbol _symbol;
    private readonly IValueSourcePerDependency<decimal?> _volume;
    private readonly IVwapCalculationService _vwapCalculationService;

    public VwapWithSpotQuoteFallbackValueSource(ISymbol symbol,
        MarketDepthQuoteType marketDepthQuoteType,
        ISubscription subscription,
        IMarketDepthItemsSource marketDepth,
        IValueSourcePerDependency<decimal?> volume,
        IVwapCalculationService vwapCalculationService)
    {
        _symbol = symbol;
        _marketDepthQuoteType = marketDepthQuoteType;
        _subscription = subscription;
        _marketDepth = marketDepth;
        _volume = volume;
        _vwapCalculationService = vwapCalculationService;

        _marketDepth.MarketDepthUpdated += Invalidate;
        _marketDepth.MarketDepthCleared += Invalidate;
        _volume.Invalidated += Invalidate;
        _symbol.QuotesChangedEvent.AddListener(this);
    }

    public void OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags) => Invalidate();

    protected override Quote? CalculateValue()
    {
        var vwap = _volume.Value is { } volume
            ? _vwapCalculationService.CalculateVwap(volume, _symbol.DigitsInfo, _marketDepth.MarketDepthItems)
            : null;
        return vwap ?? (_marketDepthQuoteType == MarketDepthQuoteType.Ask ? _symbol.Ask : _symbol.Bid);
    }

    public override void Dispose()
    {
        _symbol.QuotesChangedEvent.RemoveListener(this);
        _volume.Invalidated -= Invalidate;
        _marketDepth.MarketDepthUpdated -= Invalidate;
        _marketDepth.MarketDepthCleared -= Invalidate;
        _volume.Dispose();
        _subscription.Unsubscribe();
        base.Dispose();
    }
}
