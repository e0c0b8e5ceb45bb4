using System;
using System.ComponentModel;
using Mobile.ViewModels.Chart;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;

/// <summary>
/// The value axis beside an equity or ROI chart.
/// </summary>
public interface IAxisYViewModel : INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// The value range the axis spans; null while the chart has no data.
    /// </summary>
    MinMax<decimal>? MinMax { get; set; }
    /// <summary>
    /// The format of the axis labels, e.g. with the deposit currency.
    /// </summary>
    string FormatText { get; set; }
}
