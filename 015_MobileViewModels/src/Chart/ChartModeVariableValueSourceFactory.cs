/*
 * Creates a new chart-mode value source on each resolve, starting in DragOrZoom and bound to the
 * main thread.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart;

[Export(InstanceKind.Factory, typeof(IChartModeVariableValueSourceFactory))]
public class ChartModeVariableValueSourceFactory : IChartModeVariableValueSourceFactory
{
    public IVariableValueSource<ChartMode> Create()
    {
        return new VariableValueSource<ChartMode>(ChartMode.DragOrZoom, ThreadKind.Main);
    }
}
