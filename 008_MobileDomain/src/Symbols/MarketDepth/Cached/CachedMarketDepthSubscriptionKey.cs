/*
 * Immutable key for one cached market depth subscription: the symbol, the context id captured when
 * it was created, and the spot quotes subscription released with it.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.MarketDepth.Cached
{
    public class CachedMarketDepthSubscriptionKey : ISubscriptionKey
    {
        public CachedMarketDepthSubscriptionKey(ISymbol symbolModel, int contextId, ISubscription spotQuotesSubscription)
        {
            SymbolModel = symbolModel;
            ContextId = contextId;
            SpotQuotesSubscription = spotQuotesSubscription;
        }

        public ISymbol SymbolModel { get; }

        /// <summary>
        /// Compared on unsubscribe with the manager's current context id, to tell stale
        /// subscriptions from live ones.
        /// </summary>
        public int ContextId { get; }

        public ISubscription SpotQuotesSubscription { get; }

        public string GetStringRepresentationForLogger() => $"Cached Market Depth for symbol: {SymbolModel}";
    }
}
