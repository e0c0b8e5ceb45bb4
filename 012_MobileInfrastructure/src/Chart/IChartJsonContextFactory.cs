/*
 * Declares creation of an IChartJsonContext from a chart name, its ChartJson and its
 * IChartMetadata.
 */
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Infrastructure.Chart
{
    public interface IChartJsonContextFactory
    {
        IChartJsonContext Create(string chartName, ChartJson chartJson, IChartMetadata metadata);
    }
}
