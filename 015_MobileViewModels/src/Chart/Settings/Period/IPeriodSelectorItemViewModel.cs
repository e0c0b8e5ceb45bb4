using Core.Binding.Core;
using Mobile.Domain.ChartFrames;

namespace Mobile.ViewModels.Chart.Settings.Period;

/// <summary>
/// A period row of a period selector tab: the period, whether it is the chart's current one, and
/// the command that switches the chart to it; whether it is a favourite, and the command that adds or removes it.
/// </summary>
public interface IPeriodSelectorItemViewModel
{
    ChartFramePeriod Period { get; }

    string Title { get; }

    bool IsSelected { get; }

    IMobileCommand SelectCommand { get; }

    bool IsFavorite { get; }

    IMobileCommand ToggleFavoriteCommand { get; }
}
