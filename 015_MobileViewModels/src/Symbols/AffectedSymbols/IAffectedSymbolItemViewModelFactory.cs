/*
 * Builds one affected-symbol row view model from a light symbol.
 */
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Symbols.AffectedSymbols
{
    public interface IAffectedSymbolItemViewModelFactory
    {
        IAffectedSymbolItemViewModel Create(Domain.Symbols.ILightSymbol lightSymbol);
    }
}
