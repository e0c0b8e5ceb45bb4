/*
 * Serves calendar events for a single asset. It answers from its own in-memory cache when allowed;
 * otherwise it loads from the events loader and stores what it loaded. Each instance owns a
 * separate cache, created from the factory with the validity span it was given.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.TimeFilter;
using Mobile.Infrastructure.Server.EconomicCalendar.Loader;

namespace Mobile.Infrastructure.Server.EconomicCalendar.Repositories.Cache;

public class AssetEconomicCalendarCachingRepository : IAssetEconomicCalendarCachingRepository
{
    private readonly string[] _assets;
    private readonly IEconomicCalendarEventsLoader _economicCalendarEventsLoader;
    private readonly IEconomicCalendarMemoryCache _economicCalendarMemoryCache;

    public AssetEconomicCalendarCachingRepository(string assetName,
        TimeSpan cacheValidityTimeSpan,
        IEconomicCalendarEventsLoader economicCalendarEventsLoader,
        IEconomicCalendarMemoryCacheFactory economicCalendarMemoryCacheFactory)
    {
        _economicCalendarEventsLoader = economicCalendarEventsLoader;
        _economicCalendarMemoryCache = economicCalendarMemoryCacheFactory.Create(cacheValidityTimeSpan);

        // The loader takes a list of asset names, so the single name is wrapped once here and the
        // same array is reused on every load.
        _assets = [assetName];
    }

    public async Task<LoadingEconomicCalendarResult> GetAsync(DateTimeInterval interval, bool tryFindInCache,
        IPublicCancellationToken cancellationToken)
    {
        // This check comes first because LoadAsync throws when the loader is not ready; a failure
        // result is returned here instead.
        if (!_economicCalendarEventsLoader.IsReady)
        {
            return LoadingEconomicCalendarResult.CreateFailure();
        }

        // When tryFindInCache is false the cache lookup is skipped, but the cache is still
        // refreshed by the load below.
        if (tryFindInCache &&
            _economicCalendarMemoryCache.TryGetData(interval, out var intervalEvents, out var expirationTimeStamp))
        {
            return LoadingEconomicCalendarResult.CreateSuccess(intervalEvents, expirationTimeStamp);
        }

        // The load range may be widened to span both the cached range and the asked range, so the
        // new data can be merged in. For example, cached 1–5 and asked 4–8 loads 1–8.
        var requestInterval = _economicCalendarMemoryCache.GetOptimalIntervalForRequest(interval);
        var result = await _economicCalendarEventsLoader.LoadAsync(requestInterval, _assets, cancellationToken);

        if (!result.Succeed)
        {
            return LoadingEconomicCalendarResult.CreateFailure();
        }

        var events = result.Events;
        // Storing fails only when server time is unavailable. In that case the loaded events are
        // discarded and a failure is returned.
        if (!_economicCalendarMemoryCache.TryStoreData(requestInterval, events, out var cacheExpirationDateTime))
        {
            return LoadingEconomicCalendarResult.CreateFailure();
        }

        // The loaded range can be wider than the one asked for, so events are filtered back down
        // to the requested interval.
        return LoadingEconomicCalendarResult.CreateSuccess(
            events.Where(info => interval.Contains(info.UtcDateTime)).ToArray(),
            cacheExpirationDateTime);
    }
}
