using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises.Requests;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth;

/// <summary>
/// Counts subscribers per symbol id as the spot-quote manager does (the same subscription handles, context ids
/// and subscribed promises), so the server gets one depth subscribe per symbol and one unsubscribe when the last
/// holder releases it. While suspended only forced symbols stay on the server; resuming sends the rest again.
/// A drop in readiness makes every handle stale. Main thread only.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IMarketDepthSubscriptionManager))]
public sealed class MarketDepthSubscriptionManager : ReadyStatusWrapper, IMarketDepthSubscriptionManager
{
    private readonly IServerCommunicator _communicator;
    private readonly ISubscriptionContextIdProvider _contextIdProvider;
    private readonly ISpotQuoteSubscriptionPromiseManager _promiseManager;
    private readonly ISubscriptionFactory<SymbolSubscriptionKey> _subscriptionFactory;
    private readonly Dictionary<long, int> _subscribers = [];
    private readonly HashSet<long> _forced = [];
    private readonly HashSet<long> _onServer = [];
    private bool _isSuspended;

    public MarketDepthSubscriptionManager(
        IServerCommunicator communicator,
        ISubscriptionFactory<SymbolSubscriptionKey> subscriptionFactory,
        Func<ISubscriptionContextIdProvider> contextIdProviderFactory,
        Func<ISpotQuoteSubscriptionPromiseManager> promiseManagerFactory)
        : base(communicator)
    {
        _communicator = communicator;
        _subscriptionFactory = subscriptionFactory;
        _contextIdProvider = contextIdProviderFactory();
        _promiseManager = promiseManagerFactory();
        NotReady += OnNotReady;
    }

    public event Action<long[]>? SubscribedToSymbols;
    public event Action<long[]>? UnsubscribedFromSymbols;
    public event Action<long>? SymbolSubscriptionForced;
    public event Action? SubscriptionsSuspended;
    public event Action? SubscriptionsResumed;

    public ISubscription Subscribe(ISymbol symbolModel) => Subscribe(symbolModel.Id);

    public ISubscription Subscribe(long symbolId, bool isForced = false)
    {
        ThreadAssert.IsMain();
        long[] symbolIds = [symbolId];

        // Not ready: a handle with the invalid context id, already succeeded, never counted.
        if (!IsReady)
        {
            return _subscriptionFactory.Create(new SymbolSubscriptionKey(symbolIds, _contextIdProvider.GetInvalidContextId()));
        }

        _subscribers[symbolId] = _subscribers.GetValueOrDefault(symbolId) + 1;
        if (isForced && _forced.Add(symbolId))
        {
            SymbolSubscriptionForced.Raise(symbolId);
        }

        var promise = _promiseManager.Create(symbolIds);
        if (_onServer.Contains(symbolId))
        {
            _promiseManager.RaiseSucceeded(symbolIds);
        }
        else if (!_isSuspended || _forced.Contains(symbolId))
        {
            SendSubscribe(symbolIds);
        }

        var subscription = _subscriptionFactory.Create(new SymbolSubscriptionKey(symbolIds, _contextIdProvider.GetContextId()), promise);
        subscription.Unsubscribed += OnUnsubscribed;
        return subscription;
    }

    /// <summary>Takes every symbol not forced off the server until ResumeSubscriptions.</summary>
    public void SuspendSubscriptions()
    {
        ThreadAssert.IsMain();
        if (_isSuspended)
        {
            return;
        }

        _isSuspended = true;
        SendUnsubscribe(_onServer.Where(id => !_forced.Contains(id)).ToArray());
        SubscriptionsSuspended.Raise();
    }

    public void ResumeSubscriptions()
    {
        ThreadAssert.IsMain();
        if (!_isSuspended)
        {
            return;
        }

        _isSuspended = false;
        if (IsReady)
        {
            SendSubscribe(_subscribers.Keys.Where(id => !_onServer.Contains(id)).ToArray());
        }

        SubscriptionsResumed.Raise();
    }

    private void SendSubscribe(long[] symbolIds)
    {
        if (symbolIds.Length == 0)
        {
            return;
        }

        _onServer.UnionWith(symbolIds);
        var contextId = _contextIdProvider.GetContextId();
        _communicator.SendRequest(new ProtoSubscribeDepthQuotesReq { SymbolId = symbolIds }).OnComplete(args =>
        {
            if (contextId != _contextIdProvider.GetContextId())
            {
                return;
            }

            if (!args.Succeed)
            {
                // Not on the server after all: the next subscriber sends the request again.
                _onServer.ExceptWith(symbolIds);
                _promiseManager.Cancel(symbolIds);
                return;
            }

            _promiseManager.RaiseSucceeded(symbolIds);
            SubscribedToSymbols.Raise(symbolIds);
        });
    }

    private void SendUnsubscribe(long[] symbolIds)
    {
        if (symbolIds.Length == 0)
        {
            return;
        }

        _onServer.ExceptWith(symbolIds);
        _promiseManager.Cancel(symbolIds);
        _communicator.SendRequest(new ProtoUnsubscribeDepthQuotesReq { SymbolId = symbolIds });
        UnsubscribedFromSymbols.Raise(symbolIds);
    }

    private void OnUnsubscribed(ISubscriptionWithEvent<SymbolSubscriptionKey> subscription, SymbolSubscriptionKey key)
    {
        ThreadAssert.IsMain();
        subscription.Unsubscribed -= OnUnsubscribed;

        // Handles from before a drop in readiness no longer count.
        if (key.ContextId != _contextIdProvider.GetContextId())
        {
            return;
        }

        var released = new List<long>();
        foreach (var symbolId in key.SymbolIds.Where(_subscribers.ContainsKey))
        {
            if (--_subscribers[symbolId] == 0)
            {
                _subscribers.Remove(symbolId);
                _forced.Remove(symbolId);
                released.Add(symbolId);
            }
        }

        SendUnsubscribe(released.Where(_onServer.Contains).ToArray());
    }

    /// <summary>The server forgets depth subscriptions with the connection, so the counts start again.</summary>
    private void OnNotReady()
    {
        _contextIdProvider.Increase();
        _subscribers.Clear();
        _forced.Clear();
        _onServer.Clear();
        _promiseManager.Clear();
    }

    public override void Dispose()
    {
        NotReady -= OnNotReady;
        _promiseManager.Clear();
        base.Dispose();
    }
}
