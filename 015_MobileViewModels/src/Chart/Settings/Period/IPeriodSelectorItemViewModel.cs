using Core.Binding.Core;
using Mobile.Domain.ChartFrames;

namespace Mobile.ViewModels.Chart.Settings.Period;

/// <summary>
/// A period row of a period selector tab: the period, whether it is the chart's current one, and
/// the command that switches the chart to it.
/// </summary>
public interface IPeriodSelectorItemViewModel
{
    ChartFramePeriod Period { get; }

    bool IsSelected { get; }

    IMobileCommand SelectCommand { get; }
}
