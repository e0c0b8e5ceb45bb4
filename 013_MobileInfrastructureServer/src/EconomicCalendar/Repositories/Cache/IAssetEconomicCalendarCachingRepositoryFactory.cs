/*
 * Creates a caching economic calendar repository per asset name with its cache validity span,
 * reporting readiness.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Server.EconomicCalendar.Repositories.Cache;

public interface IAssetEconomicCalendarCachingRepositoryFactory : IReadyStatusProviderExtended
{
    IAssetEconomicCalendarCachingRepository Create( string assetName, TimeSpan cacheValidityTimeSpan );
}
