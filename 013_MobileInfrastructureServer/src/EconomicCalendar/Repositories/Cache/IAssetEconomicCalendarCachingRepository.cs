/*
 * Returns economic calendar data for an interval, cancellable; the tryFindInCache flag controls
 * whether the cache is consulted.
 */
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.TimeFilter;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Server.EconomicCalendar.Repositories.Cache;

public interface IAssetEconomicCalendarCachingRepository
{
    Task<LoadingEconomicCalendarResult> GetAsync( DateTimeInterval interval, bool tryFindInCache, IPublicCancellationToken cancellationToken );
}
