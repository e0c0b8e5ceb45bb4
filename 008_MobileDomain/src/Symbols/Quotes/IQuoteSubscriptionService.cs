/*
 * Subscribes and unsubscribes quotes by arrays of symbol ids, and raises Subscribed with an array
 * of ids.
 */
using System;

namespace Mobile.Domain.Symbols.Quotes
{
    public interface IQuoteSubscriptionService
    {
        void SubscribeTo(long[] newSymbolIds);

        void UnsubscribeFrom(long[] unusedSymbolIds);

        event Action<long[]> Subscribed;
    }
}
