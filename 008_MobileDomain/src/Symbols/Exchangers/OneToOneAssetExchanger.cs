/*
 * Identity asset exchanger: it can always exchange, returns the value unchanged, depends on no
 * symbols, and its events never fire.
 */
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.Symbols.Exchangers
{
    public sealed class OneToOneAssetExchanger : IAssetExchanger
    {
        public decimal Exchange(decimal value)
        {
            return value;
        }

        public bool CanExchange { get; } = true;

        public IEnumerable<ISymbol> RelatedSymbols => Enumerable.Empty<ISymbol>();

        public IEvent<IExchangeRateChangedListener> ExchangeRateChangedEvent { get; } =
            new VoidEvent<IExchangeRateChangedListener>();

        public IEvent<ICanExchangeChangedListener> CanExchangeChangedEvent { get; } =
            new VoidEvent<ICanExchangeChangedListener>();
    }
}
