using System;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;

/// <summary>
/// The time range under a chart, set by the chart as its points change.
/// </summary>
[Export(InstanceKind.Transient, typeof(IAxisXViewModel))]
public sealed class AxisXViewModel : ViewModel, IAxisXViewModel
{
    private MinMax<DateTime>? _minMax;

    public MinMax<DateTime>? MinMax
    {
        get => _minMax;
        set => SetProperty(ref _minMax, value);
    }
}
