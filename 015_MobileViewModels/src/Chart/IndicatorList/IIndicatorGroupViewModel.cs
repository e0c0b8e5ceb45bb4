using Core.Binding.Core;

namespace Mobile.ViewModels.Chart.IndicatorList;

/// <summary>
/// A group row of the indicator list: the indicators of one panel below the chart, with a command
/// that removes the panel and its indicators.
/// </summary>
public interface IIndicatorGroupViewModel
{
    string Name { get; }

    IMobileCommand RemoveCommand { get; }
}
