/*
 * Provides a test tool command that switches the memory monitor on or off by inverting
 * IMemoryMonitorSettingsService.IsEnabled on each execution.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using Core.Container;
using ViewModels.Commands;
using ViewModels.TestTools.Memory;

[Export(InstanceKind.SingleGlobal, new[] { typeof(IToggleMemoryMonitorCommand) })]
public class ToggleMemoryMonitorCommand : MobileCommandBase, IToggleMemoryMonitorCommand
{
    public ToggleMemoryMonitorCommand(IMemoryMonitorSettingsService memoryMonitorSettingsService) : base(true, false)
    {
        _memoryMonitorSettingsService = memoryMonitorSettingsService;
    }

    protected override void ExecuteForMainThread()
    {
        // The read and the write are separate calls, so the new value is the opposite of whatever
        // the service reports at that moment.
        _memoryMonitorSettingsService.IsEnabled = !_memoryMonitorSettingsService.IsEnabled;
    }

    private readonly IMemoryMonitorSettingsService _memoryMonitorSettingsService;
}
