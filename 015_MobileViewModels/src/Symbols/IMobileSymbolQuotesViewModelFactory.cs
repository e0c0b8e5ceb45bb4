/*
 * Creates the quotes view model for a given symbol.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols
{
    public interface IMobileSymbolQuotesViewModelFactory
    {
        IMobileSymbolQuotesViewModel Create(ISymbol symbol);
    }
}
