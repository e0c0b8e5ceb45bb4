/*
 * Describes the bindable action bar: a title shown as plain text, an account selector, a symbol
 * selector or a connection notice, plus top-right buttons and an overall state.
 */
using System.ComponentModel;
using Mobile.ViewModels.Accounts.Selector;
using Mobile.ViewModels.Controls.SymbolSelector;

namespace Mobile.ViewModels.Controls.ActionBar;

public interface IActionBarViewModel : INotifyPropertyChanged, IDisposable
{
    string PlainTitle { get; }
    ILinkedAccountsSelectorViewModel TraderAccountsSelectorViewModel { get; }
    ISymbolSelectorViewModel SymbolSelectorViewModel { get; }
    /// <summary>
    /// Tells the view which of the title members above to render.
    /// </summary>
    TitleViewType TitleViewType { get; }
    ITopRightButtonsViewModel TopRightButtonsViewModel { get; }
    ActionBarState State { get; }
}
