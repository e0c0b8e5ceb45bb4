/*
 * Provides a menu command that asks the injected ILcgBrowserService to show the quick deposit
 * page. It keeps no state of its own, so every execution asks for the page again.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.Lcg;

using Core.Container;
using Domain.CId.LCG;
using ViewModels.Commands;

[Export(InstanceKind.SingleGlobal, new[] { typeof(IOpenQuickDepositCommand) })]
public class OpenQuickDepositCommand : MobileCommandBase, IOpenQuickDepositCommand
{
    public OpenQuickDepositCommand(ILcgBrowserService browserService) : base(true, false)
    {
        _browserService = browserService;
    }

    protected override void ExecuteForMainThread()
    {
        _browserService.ShowQuickDepositPage();
    }

    private readonly ILcgBrowserService _browserService;
}
