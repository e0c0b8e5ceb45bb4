/*
 * Supplies the current symbol context and an event raised when that context changes.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Controls.ActionBar;

public interface ISymbolSelectorProvider
{
    ISymbolContext SymbolContext { get; }
    public event Action SymbolContextChanged;
}
