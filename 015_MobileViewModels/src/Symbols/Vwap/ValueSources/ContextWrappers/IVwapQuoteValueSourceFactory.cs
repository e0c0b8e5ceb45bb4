/*
 * Factory, used by the trade quotes view model, that builds one side's quote source from the side
 * and the shared symbol and size contexts.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.MarketDepth;

namespace Mobile.ViewModels.Symbols.Vwap.ValueSources.ContextWrappers
{
    public interface IVwapQuoteValueSourceFactory
    {
        IVwapQuoteValueSourceContextAwareWrapper Create(MarketDepthQuoteType marketDepthQuoteType, ISymbolContext symbolContext, ISizeContext sizeContext);
    }
}
