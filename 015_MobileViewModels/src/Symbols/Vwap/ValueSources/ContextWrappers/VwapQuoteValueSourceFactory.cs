/*
 * Shared factory that builds a new context-aware VWAP quote wrapper on each call. It gives every
 * wrapper the same fallback value source factory, which the wrapper uses to rebuild its inner live
 * source when the symbol or size changes.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.Symbols.Quotes.Vwap;

namespace Mobile.ViewModels.Symbols.Vwap.ValueSources.ContextWrappers
{
    [Export(InstanceKind.Singleton, typeof(IVwapQuoteValueSourceFactory))]
    public class VwapQuoteValueSourceFactory : IVwapQuoteValueSourceFactory
    {
        private readonly IVwapWithSpotQuoteFallbackValueSourceFactory _vwapWithSpotQuoteFallbackValueSourceFactory;

        public VwapQuoteValueSourceFactory(IVwapWithSpotQuoteFallbackValueSourceFactory vwapWithSpotQuoteFallbackValueSourceFactory)
        {
            _vwapWithSpotQuoteFallbackValueSourceFactory = vwapWithSpotQuoteFallbackValueSourceFactory;
        }

        public IVwapQuoteValueSourceContextAwareWrapper Create(MarketDepthQuoteType marketDepthQuoteType, ISymbolContext symbolContext, ISizeContext sizeContext)
        {
            // The caller owns the returned wrapper and releases its context subscriptions and live
            // source by disposing it.
            return new VwapQuoteValueSourceContextAwareWrapper(_vwapWithSpotQuoteFallbackValueSourceFactory, symbolContext, sizeContext, marketDepthQuoteType);
        }
    }
}
