/*
 * Builds a new ChartPositionFilter bound to the given chart context on each call; one factory
 * serves a whole lifetime scope.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Trades.Positions.Filter;

[Export(InstanceKind.PerLifetimeScope, typeof(IChartPositionFilterFactory))]
public class ChartPositionFilterFactory : IChartPositionFilterFactory
{
    public IChartPositionFilter Create(IChartContext chartContext)
    {
        return new ChartPositionFilter(chartContext);
    }
}
