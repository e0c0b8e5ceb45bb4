using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Quotes;

/// <summary>
/// What changed since the previous tick of an aggregator: items to subscribe to and items to
/// unsubscribe from, each at most once.
/// </summary>
public class SubscriptionAggregatorEventAgrs<T>
{
    public SubscriptionAggregatorEventAgrs(IReadOnlyCollection<T> itemsToSubscribe, IReadOnlyCollection<T> itemsToUnsubscribe)
    {
        ItemsToSubscribe = itemsToSubscribe;
        ItemsToUnsubscribe = itemsToUnsubscribe;
    }

    public IReadOnlyCollection<T> ItemsToSubscribe { get; }

    public IReadOnlyCollection<T> ItemsToUnsubscribe { get; }
}
