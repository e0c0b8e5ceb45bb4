/*
 * Marks the current memory state for later comparison. If memory measurement is off, it first
 * turns it on and shows a toast saying so. It then awaits the garbage-collection test tool,
 * records the mark through the static MemoryMonitorService, and confirms with a second toast.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.MemoryProfiling;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.TestTools.GC;

namespace Mobile.ViewModels.TestTools.Memory;

[Export(InstanceKind.Transient, typeof(IMarkMemoryCommand))]
public class MarkMemoryCommand : MobileCommandBase, IMarkMemoryCommand
{
    private readonly ICollectGarbageTestToolService _collectGarbageTestToolService;
    private readonly IToastService _toastService;

    public MarkMemoryCommand
    (
        ICollectGarbageTestToolService collectGarbageTestToolService,
        IToastService toastService
    ) : base(true)
    {
        _collectGarbageTestToolService = collectGarbageTestToolService;
        _toastService = toastService;
    }

    protected override async void ExecuteForMainThread()
    {
        if (!MemoryMeasurementConfigurationProvider.Instance.IsEnabled)
        {
            // The toast is shown before the flag flips, and only on executions where measurement
            // was off.
            _toastService.ShowSingleToastIfTestToolsEnabled("Memory measurement will be enabled");
            MemoryMeasurementConfigurationProvider.Instance.IsEnabled = true;
        }

        // The mark is recorded only after the awaited collection finishes, so it is never taken
        // while collection is still running.
        await _collectGarbageTestToolService.CollectGarbageAsync();
        MemoryMonitorService.MarkMemory();
        _toastService.ShowSingleToastIfTestToolsEnabled("Memory has been marked");
    }
}
