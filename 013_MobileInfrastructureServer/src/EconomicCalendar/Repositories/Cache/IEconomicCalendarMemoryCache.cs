using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.TimeFilter;

namespace Mobile.Infrastructure.Server.EconomicCalendar.Repositories.Cache;

/// <summary>
/// A cache keyed by time interval, where misses can be refilled by requesting the optimal interval.
/// </summary>
public interface IEconomicCalendarMemoryCache
{
    /// <param name="cacheExpirationDateTime">For logging purpose</param>
    bool TryStoreData( DateTimeInterval interval, IEconomicEventInfo[] events, out DateTime cacheExpirationDateTime );

    /// <summary>
    /// events is nullable, so check the returned bool before using it.
    /// </summary>
    bool TryGetData( DateTimeInterval interval, out IEconomicEventInfo[]? events, out DateTime expirationDateTime );

    /// <returns>A new interval that can be used as a request time frame with the aim to fill the internal cache.</returns>
    DateTimeInterval GetOptimalIntervalForRequest( DateTimeInterval desiredInterval );
}
