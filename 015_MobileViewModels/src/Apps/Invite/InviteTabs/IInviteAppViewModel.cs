using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.Invite.InviteTabs
{
    /// <summary>
    /// The invite app: invited traders and the invite settings as web tabs, with a help button for
    /// the selected tab.
    /// </summary>
    public interface IInviteAppViewModel : IAppViewModel, ITabbedPageViewModel
    {
        INavigationCommand ShowHelpCommand { get; }

        bool IsHelpButtonVisible { get; }
    }
}
