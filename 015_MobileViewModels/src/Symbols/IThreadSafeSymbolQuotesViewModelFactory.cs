/*
 * Creates the quotes view model for a symbol, with the same shape as the mobile quotes factory.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols
{
    public interface IThreadSafeSymbolQuotesViewModelFactory
    {
        IMobileSymbolQuotesViewModel Create(ISymbol symbol);
    }
}
