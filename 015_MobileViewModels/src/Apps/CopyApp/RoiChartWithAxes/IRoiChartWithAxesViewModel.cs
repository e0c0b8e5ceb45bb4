using System.Collections.Generic;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;

/// <summary>
/// A ROI chart with its time and value axes.
/// </summary>
public interface IRoiChartWithAxesViewModel : IRoiChartViewModel
{
    IReadOnlyList<Roi> Rois { get; }
    IAxisXViewModel AxisXViewModel { get; }
    IAxisYViewModel AxisYViewModel { get; }
}
