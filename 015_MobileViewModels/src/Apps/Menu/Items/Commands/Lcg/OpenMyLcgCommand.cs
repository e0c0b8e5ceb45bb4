/*
 * Provides a menu command that asks the injected ILcgBrowserService to show the My Lcg page each
 * time the command runs on the main thread.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.Lcg;

using Core.Container;
using Domain.CId.LCG;
using ViewModels.Commands;

[Export(InstanceKind.SingleGlobal, new[] { typeof(IOpenMyLcgCommand) })]
public sealed class OpenMyLcgCommand : MobileCommandBase, IOpenMyLcgCommand
{
    public OpenMyLcgCommand(ILcgBrowserService browserService) : base(true, false)
    {
        _browserService = browserService;
    }

    protected override void ExecuteForMainThread()
    {
        _browserService.ShowMyLcgPage();
    }

    private readonly ILcgBrowserService _browserService;
}
