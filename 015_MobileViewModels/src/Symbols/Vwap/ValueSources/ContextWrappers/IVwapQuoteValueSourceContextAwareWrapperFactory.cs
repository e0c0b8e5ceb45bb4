/*
 * Factory for a quote value source bound to shared symbol and size contexts and one market depth
 * side.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.ViewModels.Symbols.Vwap.ValueSources.ContextWrappers
{
    public interface IVwapQuoteValueSourceContextAwareWrapperFactory
    {
        IVwapQuoteValueSourceContextAwareWrapper Create(ISymbolContext symbolContext, ISizeContext sizeContext, MarketDepthQuoteType marketDepthQuoteType);
    }
}
