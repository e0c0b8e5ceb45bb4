/*
 * Adds to the base market depth subscriptions a way to subscribe by id, with an optional forced
 * flag, and a global suspend and resume. It raises events for batches of subscribed and
 * unsubscribed ids, for forced symbols, and for suspension and resumption.
 */
using System;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth
{
    public interface IMarketDepthSubscriptionManager : IMarketDepthSubscriptionManagerBase
    {
        ISubscription Subscribe(long symbolId, bool isForced = false);

        void SuspendSubscriptions();

        void ResumeSubscriptions();

        event Action<long[]> SubscribedToSymbols;

        event Action<long[]> UnsubscribedFromSymbols;

        event Action<long> SymbolSubscriptionForced;

        event Action SubscriptionsSuspended;

        event Action SubscriptionsResumed;
    }
}
