/*
 * Disposable exchanger whose ability to convert values can change over time. Callers check
 * CanExchange, IsFaulted and ExchangeRate, and subscribe to ChangedEvent to hear of updates.
 */
using Mobile.Domain.Application.Events;
using Mobile.Domain.Promises;
using System;

namespace Mobile.Domain.Symbols.Exchangers.Defer
{
    public interface IDeferExchanger : IDisposable
    {
        bool CanExchange { get; }

        IEvent<IDeferExchangerChangedListener> ChangedEvent { get; }

        decimal? ExchangeRate { get; }

        bool IsFaulted { get; }

        decimal Exchange(decimal value);

        IPromise<GetRelatedSymbolsPromiseResult> GetRelatedSymbols();

        string GetTroubleshootingState();
    }
}
