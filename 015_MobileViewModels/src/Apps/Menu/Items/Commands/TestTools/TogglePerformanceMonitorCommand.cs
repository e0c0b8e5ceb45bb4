/*
 * Provides a test tool command that switches the performance monitor on or off by inverting
 * IPerformanceMonitorSettingsService.IsEnabled on each execution.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using Core.Container;
using ViewModels.Commands;
using ViewModels.TestTools.PerformanceMonitor;

[Export(InstanceKind.SingleGlobal, new[] { typeof(ITogglePerformanceMonitorCommand) })]
public class TogglePerformanceMonitorCommand : MobileCommandBase, ITogglePerformanceMonitorCommand
{
    public TogglePerformanceMonitorCommand(IPerformanceMonitorSettingsService performanceMonitorSettingsService)
        : base(true, false)
    {
        _performanceMonitorSettingsService = performanceMonitorSettingsService;
    }

    protected override void ExecuteForMainThread()
    {
        // The read and the write are separate calls, so the new value is the opposite of whatever
        // the service reports at that moment; running the command twice restores the starting
        // state.
        _performanceMonitorSettingsService.IsEnabled = !_performanceMonitorSettingsService.IsEnabled;
    }

    private readonly IPerformanceMonitorSettingsService _performanceMonitorSettingsService;
}
