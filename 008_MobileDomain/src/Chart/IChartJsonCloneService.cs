/*
 * Clones chart JSON, returning the copy together with its chart uuid.
 */
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.Domain.Chart;

public interface IChartJsonCloneService
{
    (ChartJson clonedChartJson, string chartUuid) Clone(ChartJson chartJson);
}
