/*
 * Pairs IChartMetadata with the chart body held as a JSON string.
 */
using Mobile.Domain.Chart;

namespace Mobile.Infrastructure.Chart
{
    public interface IFullChart
    {
        IChartMetadata Metadata { get; }
        string Json { get; }
    }
}
