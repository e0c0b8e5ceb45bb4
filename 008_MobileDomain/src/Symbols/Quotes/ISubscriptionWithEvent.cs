/*
 * Subscription that raises Unsubscribed with itself and its key. The key type is covariant.
 */
using System;

namespace Mobile.Domain.Symbols.Quotes
{
    public interface ISubscriptionWithEvent<out TSubscriptionKey> : ISubscription
    {
        event Action<ISubscriptionWithEvent<TSubscriptionKey>, TSubscriptionKey> Unsubscribed;
    }
}
