/*
 * Wraps an action button view model so it can sit among the bottom menu items as a view model.
 */
using Mobile.ViewModels.Apps.BottomMenu;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Controls.ActionButton;

public interface IGlobalActionButtonWrapperViewModel : IBottomMenuItemViewModel,
    IViewModel
{
    IActionButtonViewModel ActionButtonViewModel { get; }
}
