/*
 * Creates selector items for available symbols, or an unavailable item from only a symbol name.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Controls.SymbolSelector
{
    public interface ISymbolSelectorItemViewModelFactory
    {
        ISymbolSelectorItemViewModel Create(ISymbol symbolModel);
        ISymbolSelectorItemViewModel CreateUnavailable(string symbolName);
    }
}
