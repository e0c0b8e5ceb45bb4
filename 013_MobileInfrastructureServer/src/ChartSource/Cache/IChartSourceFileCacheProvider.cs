using System.Threading.Tasks;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource.Cache;

/// <summary>
/// Stores chart-source data in files, one per symbol and period.
/// </summary>
public interface IChartSourceFileCacheProvider
{
    /// <summary>
    /// Null when no cache file exists or it cannot be read.
    /// </summary>
    Task<IChartSourceData> LoadAsync(string symbolName, ChartFramePeriod framePeriod);

    Task SaveAsync(string symbolName, ChartFramePeriod framePeriod, IChartSourceData data);

    /// <summary>
    /// Deletes every cache file of the symbol.
    /// </summary>
    void Delete(string symbolName);
}
