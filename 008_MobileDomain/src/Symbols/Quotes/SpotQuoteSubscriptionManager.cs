/*
 * Counts subscribers per symbol id, so the quote service is asked to subscribe only when a symbol
 * gains its first subscriber and to unsubscribe only when its last one leaves. SubscribeToSymbols
 * raises the counters and returns a subscription whose Unsubscribed event runs RemoveSubscription,
 * which lowers them. Each subscription carries the context id that was current when it was made.
 * When the communicator stops being ready, the context id is increased and the counters and
 * pending promises are cleared, so releases from older subscriptions are ignored. Every entry
 * point asserts the main thread.
 */
using Core.Container;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Connection;

namespace Mobile.Domain.Symbols.Quotes;

[Export(instanceKind: InstanceKind.Multiple, typeof(ISpotQuoteSubscriptionManager))]
public class SpotQuoteSubscriptionManager : ISpotQuoteSubscriptionManager
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SpotQuoteSubscriptionManager));

    private readonly IServerCommunicator _communicator;
    private readonly ISubscriptionContextIdProvider _contextIdProvider;
    private readonly IQuoteSubscriptionService _quoteSubscriptionService;
    private readonly Lazy<IQuotesUpdatingService> _quotesUpdatingService;
    private readonly IShowDevelopmentFeatures _showDevelopmentFeatures;
    private readonly ISubscriptionFactory<SymbolSubscriptionKey> _spotQuotesSubscriptionFactory;
    private readonly ISpotQuoteSubscriptionPromiseManager _spotQuoteSubscriptionPromiseManager;
    /// <summary>
    /// Maps a symbol id to the number of live subscriptions that include it. An entry exists only
    /// while its count is at least 1.
    /// </summary>
    private readonly Dictionary<long, int> _subscribers = [];
    /// <summary>
    /// Set by Dispose. Afterwards, new subscriptions get the invalid context id and releases are
    /// ignored.
    /// </summary>
    private bool _isDisposed;

    public SpotQuoteSubscriptionManager(
        ISubscriptionFactory<SymbolSubscriptionKey> spotQuotesSubscriptionFactory,
        IQuoteSubscriptionService quoteSubscriptionService,
        IServerCommunicator communicator,
        Func<ISubscriptionContextIdProvider> contextIdProviderFactory,
        IShowDevelopmentFeatures showDevelopmentFeatures,
        Func<ISpotQuoteSubscriptionPromiseManager> spotQuoteSubscriptionPromiseManagerFactory,
        Lazy<IQuotesUpdatingService> quotesUpdatingService
    )
    {
        ThreadAssert.IsMain();
        _spotQuotesSubscriptionFactory = spotQuotesSubscriptionFactory;
        _quoteSubscriptionService = quoteSubscriptionService;
        _communicator = communicator;
        _showDevelopmentFeatures = showDevelopmentFeatures;
        _quotesUpdatingService = quotesUpdatingService;
        _spotQuoteSubscriptionPromiseManager = spotQuoteSubscriptionPromiseManagerFactory();
        _contextIdProvider = contextIdProviderFactory();
        
        // This fires on every readiness change, but the handler acts only when the communicator
        // has become not ready.
        _communicator.IsReadyChanged += OnClearSymbolSubscriptionNeeded;
        _quoteSubscriptionService.Subscribed += OnSpotQuoteSubscribed;
    }

    public ISubscription SubscribeToSymbols(long[] symbolIds)
    {
        ThreadAssert.IsMain();

        _quotesUpdatingService.Value.EnsureInitialized();

        // This is a live view of the dictionary keys, not a copy, so the later log lines show the
        // counters as they are at the moment of logging.
        var subscribedValues = _subscribers.Keys;

        if (_showDevelopmentFeatures.ShowTestTools && _communicator.IsReady == false)
        {
            _logger.Trace("Must be created subscription to: {0}. Subscribed to: {1}. But ReadyMonitor.IsReady: {2}",
                string.Join(",", symbolIds), string.Join(",", subscribedValues), _communicator.IsReady);
        }

        // While disposed or not ready, no counters change. The subscription gets the invalid
        // context id and the factory's one-argument overload, and no Unsubscribed handler is
        // attached, so releasing it has no effect here.
        if (_isDisposed || _communicator.IsReady == false)
        {
            var invalidContextId = _contextIdProvider.GetInvalidContextId();
            return _spotQuotesSubscriptionFactory.Create(new SymbolSubscriptionKey(symbolIds, invalidContextId));
        }
        
        var symbolIdsForSubscription = new List<long>();

        // Worked example: with counters {5:1}, symbolIds [5, 7, 7] gives 5:2, and 7 is added with
        // 1 and then raised to 2. Only 7 is sent to the service.
        foreach (var symbolId in symbolIds)
        {
            if (
                _subscribers.TryAdd(symbolId, 1) ==
                false
            )
            {
                _subscribers[symbolId]++;
            }
            else
            {
                symbolIdsForSubscription.Add(symbolId);
            }
        }

        if (symbolIdsForSubscription.Count != 0)
        {
            // Only ids that went from zero to one subscriber reach the service. Ids that were
            // already counted rely on their existing subscription.
            _quoteSubscriptionService.SubscribeTo(symbolIdsForSubscription.ToArray());
            
            if (_showDevelopmentFeatures.ShowTestTools)
            {
                _logger.Trace("Created subscription to: {0}. Subscribed to: {1}",
                    string.Join(",", symbolIds), string.Join(",", subscribedValues));
            }
        }

        var contextId = _contextIdProvider.GetContextId();
        var subscribedPromise = _spotQuoteSubscriptionPromiseManager.Create(symbolIds);
        var subscriptionKey = new SymbolSubscriptionKey(symbolIds, contextId);
        var symbolSubscription = _spotQuotesSubscriptionFactory.Create(subscriptionKey, subscribedPromise);
        // RemoveSubscription detaches this handler itself when it runs, so each subscription is
        // released here at most once.
        symbolSubscription.Unsubscribed += RemoveSubscription;
        
        return symbolSubscription;
    }

    /// <summary>
    /// Ids that the quote service reports as subscribed are passed to the promise manager's
    /// RaiseSucceeded.
    /// </summary>
    private void OnSpotQuoteSubscribed(long[] symbolIds)
    {
        _spotQuoteSubscriptionPromiseManager.RaiseSucceeded(symbolIds);
    }

    private void OnClearSymbolSubscriptionNeeded()
    {
        ThreadAssert.IsMain();

        // Only the change to not ready resets state. Becoming ready returns here with nothing to
        // do.
        if (_communicator.IsReady)
        {
            return;
        }

        // Increasing the context makes every subscription handed out so far stale, so their later
        // Unsubscribe calls cannot lower counters that the Clear below resets.
        _contextIdProvider.Increase();
        _subscribers.Clear();
        _spotQuoteSubscriptionPromiseManager.Clear();
    }

    private void RemoveSubscription(ISubscriptionWithEvent<SymbolSubscriptionKey> spotQuotesSubscription,
        SymbolSubscriptionKey subscriptionKey)
    {
        ThreadAssert.IsMain();

        // The handler is detached before any early return, so it never runs twice for the same
        // subscription.
        spotQuotesSubscription.Unsubscribed -= RemoveSubscription;

        // A stale context means the counters were cleared when readiness was lost, so lowering
        // them now would undercount subscriptions made since. The invalid id -1 never matches,
        // because the current id stays within 0..int.MaxValue.
        if (_isDisposed || subscriptionKey.ContextId != _contextIdProvider.GetContextId())
        {
            return;
        }

        var symbolIds = subscriptionKey.SymbolIds;
        var symbolIdsForUnsubscribe = new List<long>();
        
        // Ids missing from the dictionary are skipped. A duplicated id is lowered twice, matching
        // the two increments it got on subscribe. For example, 7:2 released with [7, 7] drops to
        // 0, and 7 is unsubscribed.
        foreach (var symbolId in symbolIds.Where(s => _subscribers.ContainsKey(s)))
        {
            _subscribers[symbolId]--;
            if (_subscribers[symbolId] == 0)
            {
                _subscribers.Remove(symbolId);
                symbolIdsForUnsubscribe.Add(symbolId);
            }
        }

        if (_showDevelopmentFeatures.ShowTestTools)
        {
            _logger.Trace("Removed subscription to: {0}. Subscribed to: {1}", string.Join(",", symbolIds),
                string.Join(",", _subscribers.Select(s => $"{s.Key}:{s.Value}")));
        }

        if (symbolIdsForUnsubscribe.Count == 0)
        {
            return;
        }

        // Promises for symbols that lost their last subscriber are cancelled before the service
        // unsubscribes them.
        _spotQuoteSubscriptionPromiseManager.Cancel(symbolIdsForUnsubscribe);
        _quoteSubscriptionService.UnsubscribeFrom(symbolIdsForUnsubscribe.ToArray());
    }

    public void Dispose()
    {
        ThreadAssert.IsMain();

        _quoteSubscriptionService.Subscribed -= OnSpotQuoteSubscribed;
        _communicator.IsReadyChanged -= OnClearSymbolSubscriptionNeeded;
        // Pending promises are dropped. After the flag below is set, SubscribeToSymbols and
        // RemoveSubscription both leave the counters untouched.
        _spotQuoteSubscriptionPromiseManager.Clear();

        _isDisposed = true;
    }
}

public static class SpotQuoteSubscriptionManagerExtension
{
    /// <summary>
    /// These overloads wrap one symbol id in a one-element array. The returned subscription still
    /// has to be unsubscribed to release its count.
    /// </summary>
    public static ISubscription SubscribeToSymbol(this ISpotQuoteSubscriptionManager manager, ISymbol symbol)
    {
        return manager.SubscribeToSymbols([symbol.Id]);
    }
    
    public static ISubscription SubscribeToSymbol(this ISpotQuoteSubscriptionManager manager, long symbolId)
    {
        return manager.SubscribeToSymbols([symbolId]);
    }
}
