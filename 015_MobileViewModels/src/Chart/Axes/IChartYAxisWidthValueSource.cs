using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Axes;

/// <summary>
/// The width in pixels the price axis needs for the current symbol's prices.
/// </summary>
public interface IChartYAxisWidthValueSource : IValueSource<int>
{
}
