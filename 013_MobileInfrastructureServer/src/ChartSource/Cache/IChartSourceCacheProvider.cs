/*
 * Caches chart-source data per symbol name and frame period; only loading is awaitable, while
 * updating and cleaning return void.
 */
using System.Threading.Tasks;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource.Cache;

public interface IChartSourceCacheProvider
{
    Task<T> LoadCacheAsync<T>(string symbolName, ChartFramePeriod framePeriod) where T : class, IChartSourceData;

    void UpdateCache<T>(string symbolName, ChartFramePeriod framePeriod, T data) where T : class, IChartSourceData;

    /// <summary>
    /// Takes no frame period, so it works on the whole symbol.
    /// </summary>
    void CleanCache(string symbolName);
}
