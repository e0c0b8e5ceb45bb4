/*
 * A quote timestamp subscription exposing a subscribed promise, an Unsubscribe call, and an event
 * reporting itself and its key on unsubscription.
 */
using System;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Symbol;

public interface IQuoteTimestampSubscriptionWithEvent
{
    IPromise<PromiseResult> SubscribedPromise { get; }

    event Action<IQuoteTimestampSubscriptionWithEvent, QuoteTimestampSubscriptionKey>? Unsubscribed;
    void Unsubscribe();
}
