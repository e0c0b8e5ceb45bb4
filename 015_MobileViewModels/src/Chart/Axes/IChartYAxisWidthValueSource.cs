using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Axes;

/// <summary>
/// The width in pixels the price axis needs for the current symbol's prices. The main panel sets
/// it after each recalculation; the chart dimensions read it.
/// </summary>
public interface IChartYAxisWidthValueSource : IVariableValueSource<int>
{
}
