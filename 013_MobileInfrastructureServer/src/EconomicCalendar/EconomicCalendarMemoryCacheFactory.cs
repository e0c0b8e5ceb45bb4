/*
 * Builds economic calendar memory caches that all share the time service injected here; exported
 * to the container under IEconomicCalendarMemoryCacheFactory.
 */
using Core.Container;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Server.EconomicCalendar.Repositories.Cache;
using System;

namespace Mobile.Infrastructure.Server.EconomicCalendar;

[Export(typeof(IEconomicCalendarMemoryCacheFactory))]
public class EconomicCalendarMemoryCacheFactory : IEconomicCalendarMemoryCacheFactory
{
    private readonly ITimeService _timeService;

    public EconomicCalendarMemoryCacheFactory(ITimeService timeService)
    {
        _timeService = timeService;
    }

    /// <summary>
    /// Every call constructs a new cache, and the caller chooses its validity span per call.
    /// </summary>
    public IEconomicCalendarMemoryCache Create(TimeSpan cacheValidityTimeSpan)
    {
        return new EconomicCalendarMemoryCache(cacheValidityTimeSpan, _timeService);
    }
}
