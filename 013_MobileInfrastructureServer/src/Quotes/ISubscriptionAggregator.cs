/*
 * Disposable aggregator of item subscriptions, with params-array subscribe and unsubscribe, a Tick
 * event and Clear.
 */
using System;

namespace Mobile.Infrastructure.Server.Quotes;

public interface ISubscriptionAggregator<T> : IDisposable
{
    void SubscribeTo( params T[] itemsToSubscribe );

    void UnsubscribeFrom( params T[] itemsToUnsubscribe );

    event Action<SubscriptionAggregatorEventAgrs<T>> Tick;

    void Clear();
}
