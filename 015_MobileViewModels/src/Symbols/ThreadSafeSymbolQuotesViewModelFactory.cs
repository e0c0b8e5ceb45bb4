/*
 * Builds a new quotes view model for a symbol and is exported under both factory interfaces. The
 * caller owns each returned view model and must dispose it to detach it from the symbol.
 */
using Core.Container;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols
{
    [Export(typeof(IThreadSafeSymbolQuotesViewModelFactory), InstanceKind.PerDependency)]
    [Export(typeof(IMobileSymbolQuotesViewModelFactory), InstanceKind.PerDependency)]
    public sealed class ThreadSafeSymbolQuotesViewModelFactory
        : IThreadSafeSymbolQuotesViewModelFactory,
            IMobileSymbolQuotesViewModelFactory
    {
        public IMobileSymbolQuotesViewModel Create(ISymbol symbol)
        {
            return new ThreadSafeSymbolQuotesViewModel(symbol);
        }
    }
}
