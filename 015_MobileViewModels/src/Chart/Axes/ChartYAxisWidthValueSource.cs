using Core.Container;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Axes;

/// <summary>
/// Holds the price axis width; listeners hear of it only when the width really changes.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartYAxisWidthValueSource))]
public class ChartYAxisWidthValueSource : VariableValueSource<int>, IChartYAxisWidthValueSource
{
}
