/*
 * Two client contracts for spot quotes: one reports each received quote, a UI-thread notification
 * and whether a first quote has arrived; the other subscribes and unsubscribes arrays of symbol
 * ids and raises events around each step.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Infrastructure.Server.Symbol.Quotes;

public interface ISpotQuoteReceiveClient
{
    bool WasFirstQuoteReceived { get; }

    event Action<ISpotQuote>? QuoteReceived;
    event Action? UIThreadQuoteReceived;
}

/// <summary>
///     Определяет процесс подписки на котировки торговых инструментов.
/// </summary>
public interface ISpotQuoteSubscriptionClient
{
    void Subscribe(long[] symbols);

    void Unsubscribe(long[] symbols);
    event Action<long[]>? BeforeUnsubscribingFrom;
    event Action<long[]>? UnsubscribedFrom;
    event Action<long[]>? SubscribedTo;
}
