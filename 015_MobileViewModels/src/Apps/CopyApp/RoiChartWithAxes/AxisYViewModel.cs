using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart;

namespace Mobile.ViewModels.Apps.CopyApp.RoiChartWithAxes;

/// <summary>
/// The value range beside a chart and the format of its labels, set by the chart as its points change.
/// </summary>
[Export(InstanceKind.Transient, typeof(IAxisYViewModel))]
public sealed class AxisYViewModel : ViewModel, IAxisYViewModel
{
    private MinMax<decimal>? _minMax;
    private string _formatText;

    public AxisYViewModel(string formatText)
    {
        _formatText = formatText;
    }

    public MinMax<decimal>? MinMax
    {
        get => _minMax;
        set => SetProperty(ref _minMax, value);
    }

    public string FormatText
    {
        get => _formatText;
        set => SetProperty(ref _formatText, value);
    }
}
