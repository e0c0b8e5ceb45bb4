/*
 * Wraps ILogoutService in an asynchronous menu command. The command can execute only while the
 * service allows logout, and executing it starts the logout that shows a dialog on failure.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands;

using System.Threading.Tasks;
using Core.Container;
using Domain.Application;
using ViewModels.Commands.Async;

[Export(InstanceKind.SingleGlobal, new[] { typeof(ILogoutCommand) })]
public class LogoutCommand : AsyncMobileCommandBase, ILogoutCommand
{
    public LogoutCommand(ILogoutService logoutService) : base(true)
    {
        _logoutService = logoutService;
    }

    protected override bool CanExecuteForMainThread()
    {
        return _logoutService.IsAllowed;
    }

    protected override Task ExecuteForMainThread()
    {
        // Returns the service's task directly instead of awaiting it here.
        return _logoutService.LogoutWithDialogOnFailureAsync();
    }

    private readonly ILogoutService _logoutService;
}
