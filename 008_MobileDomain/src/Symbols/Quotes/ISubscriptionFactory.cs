/*
 * Creates subscriptions for a key type that implements ISubscriptionKey. The second overload also
 * takes a subscribed-event promise.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Quotes
{
    public interface ISubscriptionFactory<TSubscriptionKey>
        where TSubscriptionKey : ISubscriptionKey
    {
        ISubscriptionWithEvent<TSubscriptionKey> Create(TSubscriptionKey subscriptionKey);

        ISubscriptionWithEvent<TSubscriptionKey> Create(TSubscriptionKey subscriptionKey, IPromise<PromiseResult> subscribedEvent);
    }
}
