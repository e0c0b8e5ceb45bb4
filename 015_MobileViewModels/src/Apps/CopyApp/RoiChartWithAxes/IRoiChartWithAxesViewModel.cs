using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;

/// <summary>
/// A ROI chart with its time and value axes.
/// </summary>
public interface IRoiChartWithAxesViewModel : INotifyPropertyChanged, IDisposable
{
    IAxisXViewModel AxisXViewModel { get; }
    IAxisYViewModel AxisYViewModel { get; }
}
