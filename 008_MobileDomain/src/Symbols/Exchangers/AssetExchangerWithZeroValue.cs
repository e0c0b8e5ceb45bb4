/*
 * Exchanger that always reports it cannot exchange, has no related symbols and exposes VoidEvent
 * instances as its events. Unlike AssetExchangerBase, which throws when exchanging is unavailable,
 * it returns zero for every amount.
 */
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.Symbols.Exchangers;

public sealed class AssetExchangerWithZeroValue : IAssetExchanger
{
    public AssetExchangerWithZeroValue()
    {
        CanExchangeChangedEvent = new VoidEvent<ICanExchangeChangedListener>();
        ExchangeRateChangedEvent = new VoidEvent<IExchangeRateChangedListener>();
    }

    public bool CanExchange => false;

    public IEvent<ICanExchangeChangedListener> CanExchangeChangedEvent { get; }

    public IEvent<IExchangeRateChangedListener> ExchangeRateChangedEvent { get; }

    public IEnumerable<ISymbol> RelatedSymbols => Enumerable.Empty<ISymbol>();

    public decimal Exchange(decimal value)
    {
        return decimal.Zero;
    }
}
