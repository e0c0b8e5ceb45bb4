using System.Collections.Generic;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Symbol;

/// <summary>
/// Asks the trading server to stamp a symbol's spot events with the quote time: one subscribe request for the first
/// holder of a symbol, one unsubscribe for the last; holders share the first request's promise. A connection drop
/// forgets every subscription. Main thread only.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IQuoteTimeStampSubscriptionManager))]
public sealed class QuoteTimeStampSubscriptionManager : IQuoteTimeStampSubscriptionManager
{
    private readonly IServerCommunicator _communicator;
    private readonly IQuoteTimestampSubscriptionWithEventFactory _subscriptionFactory;
    private readonly Dictionary<long, (int Count, IPromise<PromiseResult> Subscribed)> _subscriptions = [];

    public QuoteTimeStampSubscriptionManager(IServerCommunicator communicator,
        IQuoteTimestampSubscriptionWithEventFactory subscriptionFactory)
    {
        _communicator = communicator;
        _subscriptionFactory = subscriptionFactory;
        _communicator.IsReadyChanged += OnCommunicatorIsReadyChanged;
    }

    public IQuoteTimestampSubscriptionWithEvent Subscribe(long symbolId)
    {
        ThreadAssert.IsMain();

        if (_subscriptions.TryGetValue(symbolId, out var subscription))
        {
            subscription.Count++;
        }
        else
        {
            subscription = (1, _communicator.SendRequestAsPromise(new ProtoSubscribeSpotTimestampReq { SymbolId = [symbolId] }));
        }

        _subscriptions[symbolId] = subscription;

        var result = _subscriptionFactory.Create(new QuoteTimestampSubscriptionKey(symbolId), subscription.Subscribed);
        result.Unsubscribed += OnUnsubscribed;
        return result;
    }

    private void OnUnsubscribed(IQuoteTimestampSubscriptionWithEvent subscription, QuoteTimestampSubscriptionKey key)
    {
        ThreadAssert.IsMain();

        subscription.Unsubscribed -= OnUnsubscribed;

        // A subscription of an earlier connection was forgotten with it.
        if (!_subscriptions.TryGetValue(key.SymbolId, out var shared) || shared.Subscribed != subscription.SubscribedPromise)
        {
            return;
        }

        if (shared.Count > 1)
        {
            _subscriptions[key.SymbolId] = (shared.Count - 1, shared.Subscribed);
            return;
        }

        _subscriptions.Remove(key.SymbolId);
        if (_communicator.IsReady)
        {
            _communicator.SendRequestAsPromise(new ProtoUnsubscribeSpotTimestampReq { SymbolId = [key.SymbolId] });
        }
    }

    private void OnCommunicatorIsReadyChanged()
    {
        if (!_communicator.IsReady)
        {
            _subscriptions.Clear();
        }
    }
}
