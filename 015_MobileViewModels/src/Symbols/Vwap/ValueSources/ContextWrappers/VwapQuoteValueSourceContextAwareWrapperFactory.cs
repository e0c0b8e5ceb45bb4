/*
 * Shared factory that creates context-aware VWAP quote wrappers. It hands each request to
 * IVwapQuoteValueSourceFactory and only reorders the arguments.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.ViewModels.Symbols.Vwap.ValueSources.ContextWrappers
{
    [Export(InstanceKind.Singleton, typeof(IVwapQuoteValueSourceContextAwareWrapperFactory))]
    public class VwapQuoteValueSourceContextAwareWrapperFactory : IVwapQuoteValueSourceContextAwareWrapperFactory
    {
        private readonly IVwapQuoteValueSourceFactory _vwapQuoteValueSourceFactory;

        public VwapQuoteValueSourceContextAwareWrapperFactory(IVwapQuoteValueSourceFactory vwapQuoteValueSourceFactory)
        {
            _vwapQuoteValueSourceFactory = vwapQuoteValueSourceFactory;
        }

        public IVwapQuoteValueSourceContextAwareWrapper Create(ISymbolContext symbolContext, ISizeContext sizeContext, MarketDepthQuoteType marketDepthQuoteType)
        {
            // The quote type moves from last place to first to match the inner factory's
            // signature. The caller gets whatever that factory returns.
            return _vwapQuoteValueSourceFactory.Create(marketDepthQuoteType, symbolContext, sizeContext);
        }
    }
}
