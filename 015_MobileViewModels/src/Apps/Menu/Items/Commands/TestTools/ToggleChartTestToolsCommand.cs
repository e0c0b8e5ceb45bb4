/*
 * Provides a test tool command that flips the static ChartTestTools.AreEnabled flag and reports
 * the resulting state in a toast.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using Chart;
using Core.Container;
using Services;
using ViewModels.Commands;

[Export(InstanceKind.SingleGlobal, new[] { typeof(IToggleChartTestToolsCommand) })]
public class ToggleChartTestToolsCommand : MobileCommandBase, IToggleChartTestToolsCommand
{
    public ToggleChartTestToolsCommand(IToastService toastService) : base(true, false)
    {
        _toastService = toastService;
    }

    protected override void ExecuteForMainThread()
    {
        ChartTestTools.AreEnabled = !ChartTestTools.AreEnabled;

        // The flag is read after the flip, so the toast names the new state: "Tools are Enabled"
        // when the flag was off before.
        string state = ChartTestTools.AreEnabled ? "Enabled" : "Disabled";

        _toastService.ShowSingleToastIfTestToolsEnabled($"Tools are {state}");
    }

    private readonly IToastService _toastService;
}
