/*
 * Creates optional VWAP quote sources for a symbol, a size and a side. One variant uses a live
 * market depth subscription, and the other uses a cached one.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.Vwap
{
    public interface IVwapWithSpotQuoteFallbackValueSourceFactory
    {
        IValueSourcePerDependency<Quote?> CreateWithLiveSubscription(ISymbol symbolModel, Size size, MarketDepthQuoteType marketDepthQuoteType);

        IValueSourcePerDependency<Quote?> CreateWithCachedSubscription(ISymbol symbolModel, Size size, MarketDepthQuoteType marketDepthQuoteType);
    }
}
