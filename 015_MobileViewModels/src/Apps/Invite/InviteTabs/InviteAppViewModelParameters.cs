using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.Invite.InviteTabs
{
    /// <summary>
    /// Opens the invite app on DesiredTabKind (the first tab by default).
    /// </summary>
    public class InviteAppViewModelParameters : TabbedViewModelInitParameters<InviteTabs>
    {
    }
}
