/*
 * Creates a variable value source that holds a chart mode.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart;

public interface IChartModeVariableValueSourceFactory
{
    IVariableValueSource<ChartMode> Create();
}
