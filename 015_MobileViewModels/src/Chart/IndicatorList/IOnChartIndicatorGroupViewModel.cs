using Core.Binding.Core;

namespace Mobile.ViewModels.Chart.IndicatorList;

/// <summary>
/// The first group row of the indicator list: the indicators drawn on the price chart itself, with
/// a pin that keeps them listed first.
/// </summary>
public interface IOnChartIndicatorGroupViewModel
{
    bool IsPinned { get; }

    IMobileCommand TogglePinCommand { get; }
}
