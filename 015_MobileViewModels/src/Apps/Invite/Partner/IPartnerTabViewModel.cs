using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.WebView;

namespace Mobile.ViewModels.Apps.Invite.Partner;

/// <summary>
/// The partners tab of the invite app: a web page whose link the tab holds. The view loads
/// CurrentUrl once and writes back the page it has navigated to.
/// </summary>
public interface IPartnerTabViewModel : IInviteTabViewModel, ITabViewModel, IWebViewContainer
{
    string CurrentUrl { get; set; }
}
