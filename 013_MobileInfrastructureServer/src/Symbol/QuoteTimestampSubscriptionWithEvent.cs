/*
 * Stands for one holder's quote timestamp subscription: it keeps the promise that reports when
 * subscribing finished and, on the first Unsubscribe, raises Unsubscribed with its key so whoever
 * listens can release it.
 */
using System;
using Core.Container;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Symbol;

/// <summary>
/// One holder's share of a symbol's quote timestamp subscription; Unsubscribe ends it once.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IQuoteTimestampSubscriptionWithEvent))]
public sealed class QuoteTimestampSubscriptionWithEvent : IQuoteTimestampSubscriptionWithEvent
{
    private readonly QuoteTimestampSubscriptionKey _subscriptionKey;
    private bool _isUnsubscribed;

    public QuoteTimestampSubscriptionWithEvent(QuoteTimestampSubscriptionKey subscriptionKey, IPromise<PromiseResult> subscribedPromise)
    {
        _subscriptionKey = subscriptionKey;
        SubscribedPromise = subscribedPromise;
    }

    public IPromise<PromiseResult> SubscribedPromise { get; }

    public event Action<IQuoteTimestampSubscriptionWithEvent, QuoteTimestampSubscriptionKey>? Unsubscribed;

    public void Unsubscribe()
    {
        if (_isUnsubscribed)
        {
            return;
        }

        // Set before raising the event, so a handler that calls Unsubscribe again returns at once
        // and the event fires only once.
        _isUnsubscribed = true;
        Unsubscribed?.Invoke(this, _subscriptionKey);
    }
}
