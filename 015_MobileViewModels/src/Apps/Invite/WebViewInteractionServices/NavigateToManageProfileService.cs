/*
 * Opens the manage profile flow by building the manage command from the injected factory and
 * executing it straight away.
 */
namespace Mobile.ViewModels.Apps.Invite.WebViewInteractionServices;

using Core.Container;
using ViewModels.Commands.ManageAccount;

/// <summary>
///     Service to navigate user to Manage profile page.
/// </summary>
[Export(InstanceKind.Single, new[] { typeof(INavigateToManageProfileService) })]
public class NavigateToManageProfileService : INavigateToManageProfileService
{
    public NavigateToManageProfileService(IManageAccountCommandFactory manageAccountCommandFactory)
    {
        _manageAccountCommandFactory = manageAccountCommandFactory;
    }

    /// <inheritdoc />
    public void Navigate()
    {
        // A new command is created on every call and run without keeping a reference to it.
        _manageAccountCommandFactory.CreateManageCtidCommand().Execute();
    }

    private readonly IManageAccountCommandFactory _manageAccountCommandFactory;
}
