/*
 * Converts decimal values between assets and exposes the symbols the conversion relies on. It
 * raises separate events when the rate changes and when CanExchange changes.
 */
using Mobile.Domain.Application.Events;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols.Exchangers
{
    public interface IAssetExchanger
    {
        IEvent<IExchangeRateChangedListener> ExchangeRateChangedEvent { get; }

        bool CanExchange { get; }

        IEvent<ICanExchangeChangedListener> CanExchangeChangedEvent { get; }

        IEnumerable<ISymbol> RelatedSymbols { get; }

        decimal Exchange(decimal value);
    }
}
