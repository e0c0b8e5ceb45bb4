/*
 * Keeps one spot quote subscription open for whichever symbol the injected symbol context
 * currently holds. It subscribes on construction. On each context value change, it ends the old
 * subscription and then subscribes to the new symbol. Dispose sets a flag that turns any later
 * change notification into a no-op, detaches the handler and ends the current subscription.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.ViewModels.Symbols
{
    [Export(typeof(ISpotQuotesAutoSubscriberPerDependency))]
    public sealed class ScopeSpotQuotesAutoSubscriber
        : MemoryTrackingObject,
            ISpotQuotesAutoSubscriberPerDependency
    {
        private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;
        private readonly ISymbolContext _symbolContext;
        private bool _isDisposed;
        /// <summary>
        /// Replaced on every context change; Dispose ends whichever subscription is current at that
        /// time.
        /// </summary>
        private ISubscription _spotQuotesSubscription;

        public ScopeSpotQuotesAutoSubscriber(ISymbolContext symbolContext, ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager)
        {
            _symbolContext = symbolContext;
            _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
            _symbolContext.ValueChanged += OnContextValueChanged;
            _spotQuotesSubscription = SubscribeToSymbol();
        }

        private ISubscription SubscribeToSymbol()
        {
            return _spotQuoteSubscriptionManager.SubscribeToSymbol(_symbolContext.Value);
        }

        private void OnContextValueChanged()
        {
            if (_isDisposed)
                return;
            // The old subscription is ended before the new one is made, so quotes for the previous
            // symbol are not kept alive.
            _spotQuotesSubscription.Unsubscribe();
            _spotQuotesSubscription = SubscribeToSymbol();
        }

        public void Dispose()
        {
            _isDisposed = true;
            _symbolContext.ValueChanged -= OnContextValueChanged;
            _spotQuotesSubscription.Unsubscribe();
        }
    }
}
