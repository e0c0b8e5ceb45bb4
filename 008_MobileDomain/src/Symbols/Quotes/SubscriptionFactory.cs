/*
 * Builds subscription objects for any subscription key type. The one-argument overload gives the
 * subscription a promise constructed with PromiseResult.Success. The other overload uses the
 * promise it is given, so that promise's state comes from the caller.
 */
using Core.Container;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Quotes;

[Export(instanceKind: InstanceKind.Multiple, keyType: typeof(ISubscriptionFactory<>))]
public class SubscriptionFactory<TSubscriptionKey> : ISubscriptionFactory<TSubscriptionKey>
    where TSubscriptionKey : ISubscriptionKey
{
    public ISubscriptionWithEvent<TSubscriptionKey> Create(TSubscriptionKey subscriptionKey)
    {
        return new SubscriptionWithEvent<TSubscriptionKey>(subscriptionKey);
    }

    public ISubscriptionWithEvent<TSubscriptionKey> Create(TSubscriptionKey subscriptionKey,
        IPromise<PromiseResult> subscribedEvent)
    {
        return new SubscriptionWithEvent<TSubscriptionKey>(subscriptionKey, subscribedEvent);
    }
}
