using System;
using System.ComponentModel;
using Mobile.ViewModels.Chart;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;

/// <summary>
/// The time axis under an equity or ROI chart.
/// </summary>
public interface IAxisXViewModel : INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// The time range the axis spans; null while the chart has no data.
    /// </summary>
    MinMax<DateTime>? MinMax { get; set; }
}
