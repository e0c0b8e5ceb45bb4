/*
 * Converts a decimal amount through the quotes of one or more symbols, and subclasses supply the
 * availability check and the conversion through CalculateCanExchange and ExchangeImpl. The
 * constructor registers the instance as a quotes listener on each distinct related symbol, and
 * Dispose removes it. Every quote change is passed on as an exchange-rate change. Subclasses call
 * RaiseCanExchangeChanged when availability may have moved, and listeners are notified only when
 * the computed value differs from the last one reported.
 */
using Mobile.Domain.Application.Events;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.Exchangers;

public abstract class AssetExchangerBase : IAssetExchanger, IQuotesChangedListener, IDisposable
{
    private readonly Event<ICanExchangeChangedListener> _canExchangeChangedEvent = new();
    private readonly Event<IExchangeRateChangedListener> _exchangeRateChangedEvent = new();
    private readonly HashSet<ISymbol> _relatedSymbolsSet;
    /// <summary>
    /// Last CanExchange value sent to listeners. It starts false, so the first notification fires
    /// only once exchanging becomes possible.
    /// </summary>
    private bool _previousCanExchange;

    protected AssetExchangerBase(ISymbol singleRelatedSymbol)
        : this(Enumerable.Repeat(singleRelatedSymbol, 1))
    {
    }

    protected AssetExchangerBase(IEnumerable<ISymbol> relatedSymbols)
    {
        // The set drops duplicate symbols, so each symbol gets one listener even if several inner
        // exchangers share it.
        _relatedSymbolsSet = new HashSet<ISymbol>(relatedSymbols);

        foreach (var symbol in _relatedSymbolsSet)
        {
            symbol.QuotesChangedEvent.AddListener(this, true);
        }
    }

    public IEvent<IExchangeRateChangedListener> ExchangeRateChangedEvent => _exchangeRateChangedEvent;

    public decimal Exchange(decimal value)
    {
        // Zero converts to zero without checking CanExchange, so this input never throws.
        if (value == decimal.Zero)
            return decimal.Zero;

        if (CanExchange)
            return ExchangeImpl(value);

        var symbolNames = string.Join(", ", RelatedSymbols.Select(symbol => symbol.Name));

        throw new InvalidOperationException(
            $"Could not use exchanger, quotes for related symbols ({symbolNames}) are not received. Use CanExchange property to avoid this error");
    }

    public bool CanExchange => CalculateCanExchange();
    public IEvent<ICanExchangeChangedListener> CanExchangeChangedEvent => _canExchangeChangedEvent;
    public IEnumerable<ISymbol> RelatedSymbols => _relatedSymbolsSet;

    public virtual void OnQuotesChanged(IQuoteChangedFlags flags)
    {
        _exchangeRateChangedEvent.ForEachListener(listener => listener.OnExchangeRateChanged(this));
    }

    protected void RaiseCanExchangeChanged()
    {
        // CanExchange is recomputed on each access, so the comparison and the stored value each
        // call CalculateCanExchange.
        if (_previousCanExchange == CanExchange)
            return;
        _previousCanExchange = CanExchange;
        _canExchangeChangedEvent.ForEachListener(l => l.OnCanExchangeChanged());
    }

    protected abstract bool CalculateCanExchange();

    protected abstract decimal ExchangeImpl(decimal value);

    public virtual void Dispose()
    {
        foreach (var symbol in _relatedSymbolsSet)
        {
            symbol.QuotesChangedEvent.RemoveListener(this);
        }
    }
}
