/*
 * Creates per-asset caching repositories that all share the one events loader and memory-cache
 * factory injected here. Its ready state mirrors the loader's through the ReadyStatusWrapper base.
 */
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Infrastructure.Server.EconomicCalendar.Loader;

namespace Mobile.Infrastructure.Server.EconomicCalendar.Repositories.Cache;

[Export(InstanceKind.Singleton, typeof(IAssetEconomicCalendarCachingRepositoryFactory))]
public class AssetEconomicCalendarCachingRepositoryFactory : ReadyStatusWrapper, IAssetEconomicCalendarCachingRepositoryFactory
{
    private readonly IEconomicCalendarEventsLoader _economicCalendarEventsLoader;
    private readonly IEconomicCalendarMemoryCacheFactory _economicCalendarMemoryCacheFactory;

    public AssetEconomicCalendarCachingRepositoryFactory(IEconomicCalendarEventsLoader economicCalendarEventsLoader,
        IEconomicCalendarMemoryCacheFactory economicCalendarMemoryCacheFactory) :
        base(economicCalendarEventsLoader)
    {
        _economicCalendarEventsLoader = economicCalendarEventsLoader;
        _economicCalendarMemoryCacheFactory = economicCalendarMemoryCacheFactory;
    }

    /// <summary>
    /// Each call returns a new repository with its own fresh cache. Keeping one repository per
    /// asset is up to the caller.
    /// </summary>
    public IAssetEconomicCalendarCachingRepository Create(string assetName, TimeSpan cacheValidityTimeSpan)
    {
        return new AssetEconomicCalendarCachingRepository(assetName,
            cacheValidityTimeSpan,
            _economicCalendarEventsLoader,
            _economicCalendarMemoryCacheFactory);
    }
}
