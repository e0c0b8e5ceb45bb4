/*
 * Creates an economic calendar memory cache whose entries stay valid for the given span.
 */
using Mobile.Infrastructure.Server.EconomicCalendar.Repositories.Cache;

namespace Mobile.Infrastructure.Server.EconomicCalendar;

public interface IEconomicCalendarMemoryCacheFactory
{
    IEconomicCalendarMemoryCache Create( TimeSpan cacheValidityTimeSpan );
}
