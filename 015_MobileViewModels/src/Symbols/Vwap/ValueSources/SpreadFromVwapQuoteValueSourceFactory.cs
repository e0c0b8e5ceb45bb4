/*
 * Shared factory that returns a new spread value source for each pair of symbol and size contexts.
 * The quote factory it passes on builds the source's ask and bid wrappers.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Symbols.Vwap.ValueSources.ContextWrappers;

namespace Mobile.ViewModels.Symbols.Vwap.ValueSources
{
    [Export(InstanceKind.Singleton, typeof(ISpreadFromVwapQuoteValueSourceFactory))]
    public sealed class SpreadFromVwapQuoteValueSourceFactory : ISpreadFromVwapQuoteValueSourceFactory
    {
        private readonly IVwapQuoteValueSourceFactory _vwapQuoteValueSourceFactory;

        public SpreadFromVwapQuoteValueSourceFactory(IVwapQuoteValueSourceFactory vwapQuoteValueSourceFactory)
        {
            _vwapQuoteValueSourceFactory = vwapQuoteValueSourceFactory;
        }

        public IValueSourcePerDependency<decimal?> Create(ISymbolContext symbolContext, ISizeContext sizeContext)
        {
            // Disposing the returned source releases both of its inner quote wrappers.
            return new SpreadFromVwapQuoteValueSource(symbolContext, sizeContext, _vwapQuoteValueSourceFactory);
        }
    }
}
