/*
 * Turns memory measurement on each time it runs. The toast text depends only on whether this
 * instance has shown its first toast, not on the previous IsEnabled value.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.MemoryProfiling;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.TestTools.Memory;

[Export(InstanceKind.Transient, typeof(IMarkMemoryMeasurementEnableCommand))]
public class MarkMemoryMeasurementEnableCommand : MobileCommandBase, IMarkMemoryMeasurementEnableCommand
{
    private readonly IToastService _toastService;
    /// <summary>
    /// Set after the first execution on this instance. Because the export is transient, each new
    /// command instance starts at false.
    /// </summary>
    private bool _isToastShown;


    public MarkMemoryMeasurementEnableCommand
    (
        IToastService toastService
    ) : base(true)
    {
        _toastService = toastService;
    }

    protected override void ExecuteForMainThread()
    {
        // This is assigned on every execution, even when it is already true.
        MemoryMeasurementConfigurationProvider.Instance.IsEnabled = true;

        if (!_isToastShown)
        {
            _toastService.ShowSingleToastIfTestToolsEnabled("Memory measurement has been enabled.");
            _isToastShown = true;

            // The early return keeps the first execution from also showing the "already enabled"
            // toast.
            return;
        }

        _toastService.ShowSingleToastIfTestToolsEnabled("Memory measurement is already enabled.");
    }
}
