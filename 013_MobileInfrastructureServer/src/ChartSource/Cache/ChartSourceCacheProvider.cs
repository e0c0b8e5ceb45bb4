/*
 * Caches chart bar data on disk through the file cache provider. Before a load is returned or a
 * save is written, any series above 2000 bars is cut to its last 2000. Loads return null when the
 * file provider gives nothing back, and CleanCache removes what is stored for a symbol.
 */
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource.Cache;

[Export(typeof(IChartSourceCacheProvider))]
public class ChartSourceCacheProvider : IChartSourceCacheProvider
{
    public const int MaxBarCacheSize = 2000;

    private readonly IChartSourceFileCacheProvider _chartSourceFileCacheProvider;

    public ChartSourceCacheProvider(IChartSourceFileCacheProvider chartSourceFileCacheProvider)
    {
        _chartSourceFileCacheProvider = chartSourceFileCacheProvider;
    }

    public async Task<T> LoadCacheAsync<T>(string symbolName, ChartFramePeriod framePeriod) where T : class, IChartSourceData
    {
        var data = await _chartSourceFileCacheProvider.LoadAsync(symbolName, framePeriod);

        T result = null;

        if (data is not null)
        {
            result = DecreaseToMaxBarCacheSizeIfNeeded<T>(data);
        }

        return result;
    }

    public void UpdateCache<T>(string symbolName, ChartFramePeriod framePeriod, T data) where T : class, IChartSourceData
    {
        // Empty series are not written.
        if (data.Count == 0)
        {
            return;
        }

        data = DecreaseToMaxBarCacheSizeIfNeeded<T>(data);

        // The save task is discarded, so UpdateCache returns before the write completes.
        _ = _chartSourceFileCacheProvider.SaveAsync(symbolName, framePeriod, data);
    }

    public void CleanCache(string symbolName)
    {
        _chartSourceFileCacheProvider.Delete(symbolName);
    }

    private static T DecreaseToMaxBarCacheSizeIfNeeded<T>(IChartSourceData data) where T : class, IChartSourceData
    {
        if (data.Count > MaxBarCacheSize)
        {
            // Keeps the tail: for 2500 bars, GetRange(500, 2000) returns items 500 through 2499.
            return (T)data.GetRange(data.Count - MaxBarCacheSize, MaxBarCacheSize);
        }

        return (T)data;
    }
}
