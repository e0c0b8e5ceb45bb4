/*
 * Loads economic calendar events for a time interval and a set of asset names, cancellable, while
 * reporting extended ready status.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.EconomicCalendar.TimeFilter;

namespace Mobile.Infrastructure.Server.EconomicCalendar.Loader;

public interface IEconomicCalendarEventsLoader: IReadyStatusProviderExtended
{
    Task<LoadingEconomicCalendarEventsResult> LoadAsync( DateTimeInterval interval, IEnumerable<string> assetNames, IPublicCancellationToken cancellationToken );
}
