/*
 * Symbol selector that also exposes quote text for the selected symbol, which may be null.
 */
namespace Mobile.ViewModels.Controls.SymbolSelector
{
    public interface ISymbolSelectorViewModelWithQuotes : ISymbolSelectorViewModel
    {
        string? SelectedSymbolQuotes { get; }
    }
}
