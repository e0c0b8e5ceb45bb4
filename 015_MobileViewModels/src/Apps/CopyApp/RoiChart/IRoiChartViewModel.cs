using System;
using System.ComponentModel;
using Mobile.Domain.Copy.Roi;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChart;

/// <summary>
/// The return-on-investment chart of a strategy provider over a period.
/// </summary>
public interface IRoiChartViewModel : INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Setting another period reloads the chart for it.
    /// </summary>
    StrategyRoiPeriod StrategyRoiPeriod { get; set; }
}
