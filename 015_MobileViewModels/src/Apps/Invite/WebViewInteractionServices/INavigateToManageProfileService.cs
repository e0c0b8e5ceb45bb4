/*
 * Opens the manage profile page synchronously, with no arguments or result.
 */
namespace Mobile.ViewModels.Apps.Invite.WebViewInteractionServices;

using Core.Container;
using ViewModels.Commands.ManageAccount;

public interface INavigateToManageProfileService
{
    void Navigate();
}
