/*
 * Copy app root contract: tabbed pages, an action button owner, a help command and flags for the
 * help button and for the shared accounts notice.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionButton;

namespace Mobile.ViewModels.Apps.CopyApp;

public interface ICopyAppViewModel : IAppViewModel, ITabbedPageViewModel, IActionButtonOwner
{
    INavigationCommand ShowHelpCommand { get; }

    bool ShowNotAvailableForSharedAccounts { get; }

    bool IsCopyHelpButtonVisible { get; }
}
