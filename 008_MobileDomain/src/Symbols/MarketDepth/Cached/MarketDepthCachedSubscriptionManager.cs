/*
 * Reference-counts market depth subscriptions per symbol id and keeps the scheduled refresh
 * service's symbol set in step: the first subscriber adds a symbol and the last one to leave
 * removes it. Each subscription also opens a spot quotes subscription, carried in its key and
 * released on unsubscribe. A context id taken at subscribe time ties each subscription to the
 * current ready period; when the refresh service's ready state changes, the id is increased and
 * the counters are cleared, so older subscriptions release their spot quotes without touching the
 * new counts.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    [Export(InstanceKind.SingleInstancePerContext, typeof(IMarketDepthCachedSubscriptionManager))]
    public class MarketDepthCachedSubscriptionManager
        : ReadyStatusWrapper, IMarketDepthCachedSubscriptionManager
    {
        private readonly ISubscriptionContextIdProvider _contextIdProvider;

        private readonly IMarkedDepthScheduledRefreshService _markedDepthScheduledRefreshService;
        private readonly ISubscriptionFactory<CachedMarketDepthSubscriptionKey> _spotQuotesSubscriptionFactory;
        private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;

        /// <summary>
        /// Live subscriptions per symbol id; an id is present only while its count is above zero.
        /// </summary>
        private readonly Dictionary<long, int> _subscribersCounters = new();

        public MarketDepthCachedSubscriptionManager(
            IMarkedDepthScheduledRefreshService markedDepthScheduledRefreshService,
            ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager,
            ISubscriptionFactory<CachedMarketDepthSubscriptionKey> spotQuotesSubscriptionFactory,
            Func<ISubscriptionContextIdProvider> contextIdProviderFactory
        ) : base(markedDepthScheduledRefreshService) {
            _markedDepthScheduledRefreshService = markedDepthScheduledRefreshService;

            _spotQuoteSubscriptionManager       = spotQuoteSubscriptionManager;
            _spotQuotesSubscriptionFactory      = spotQuotesSubscriptionFactory;
            _contextIdProvider = contextIdProviderFactory();

            _markedDepthScheduledRefreshService.IsReadyChanged += OnMarkedDepthScheduledRefreshServiceIsReadyChanged;
        }

        public ISubscription Subscribe(ISymbol symbolModel)
        {
            if (!_markedDepthScheduledRefreshService.IsReady)
            {
                // While the refresh service is not ready, the subscription gets an invalid context
                // id and an empty spot subscription, and no Unsubscribed handler is attached, so
                // counters and the refresh set stay untouched.
                var invalidContextId = _contextIdProvider.GetInvalidContextId();

                return _spotQuotesSubscriptionFactory.Create(new CachedMarketDepthSubscriptionKey(symbolModel, invalidContextId, EmptySpotQuotesSubscription.Instance));
            }

            var symbolId = symbolModel.Id;

            // Example: the first Subscribe for id 7 adds it with count 1 and registers the symbol
            // for refresh; a second raises the count to 2 without registering again.
            if (_subscribersCounters.TryAdd(symbolId, 1))
            {
                _markedDepthScheduledRefreshService.AddSymbol(symbolModel);
            }
            else
            {
                _subscribersCounters[symbolId]++;
            }

            var spotQuotesSubscription = _spotQuoteSubscriptionManager.SubscribeToSymbols(new[] { symbolId });

            var subscriptionKey = new CachedMarketDepthSubscriptionKey(symbolModel, _contextIdProvider.GetContextId(), spotQuotesSubscription);

            var subscription = _spotQuotesSubscriptionFactory.Create(subscriptionKey);

            subscription.Unsubscribed += OnSubscriptionUnsubscribed;

            return subscription;
        }

        private void OnMarkedDepthScheduledRefreshServiceIsReadyChanged()
        {
            _contextIdProvider.Increase();

            _subscribersCounters.Clear();
        }

        private void OnSubscriptionUnsubscribed(
            ISubscriptionWithEvent<CachedMarketDepthSubscriptionKey> subscriptionWithEvent,
            CachedMarketDepthSubscriptionKey key
        ) {
            subscriptionWithEvent.Unsubscribed -= OnSubscriptionUnsubscribed;

            var subscriptionContextId = key.ContextId;

            // A subscription from an earlier context has no entry in the current counters, so it
            // only releases its spot quotes.
            if (subscriptionContextId != _contextIdProvider.GetContextId())
            {
                key.SpotQuotesSubscription.Unsubscribe();
                return;
            }

            var symbolId = key.SymbolModel.Id;

            _subscribersCounters[symbolId]--;

            var counter = _subscribersCounters[symbolId];

            // Continuing the example, two unsubscribes take id 7 from 2 to 0, which removes it
            // from the refresh service and from the counters.
            if (counter == 0)
            {
                _markedDepthScheduledRefreshService.RemoveSymbol(key.SymbolModel);
                _subscribersCounters.Remove(symbolId);
            }

            key.SpotQuotesSubscription.Unsubscribe();
        }

        public override void Dispose()
        {
            _markedDepthScheduledRefreshService.IsReadyChanged -= OnMarkedDepthScheduledRefreshServiceIsReadyChanged;

            base.Dispose();
        }
    }
}
