/*
 * Merges freshly loaded trend bars with optional cached data. With no cache, the loaded array is
 * wrapped directly. With a cache, the cached bars come first, the loaded bars are appended after
 * them, and the result is frozen.
 */
using Mobile.Domain.ChartSource;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.ServerTimeBars;

public static class TrendBarsService
{
    public static TrendBarsSourceData Build(TrendBar[] loadedData, TrendBarsSourceData? cachedData)
    {
        TrendBarsSourceData resultData;

        if (cachedData == null)
        {
            resultData = new TrendBarsSourceData(loadedData);
        }
        else
        {
            resultData = new TrendBarsSourceData(loadedData.Length + cachedData.Count);

            resultData.AddRange(cachedData);

            foreach (var trendBar in loadedData)
            {
                resultData.Add(in trendBar);
            }

            resultData.Freeze();
        }

        return resultData;
    }
}
