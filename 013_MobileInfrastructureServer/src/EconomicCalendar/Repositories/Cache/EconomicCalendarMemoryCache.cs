/*
 * Keeps economic events for one contiguous time range in memory, keyed by event id, and judges
 * freshness against server time from the time service. A single expiry is set whenever the data is
 * overwritten. Loads that overlap the current range while it is still valid are merged in without
 * extending that expiry. Callers ask GetOptimalIntervalForRequest for the range to load, then call
 * TryStoreData, and later read through TryGetData.
 */
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.EconomicCalendar.TimeFilter;
using Mobile.Domain.Time;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Server.EconomicCalendar.Repositories.Cache;

public class EconomicCalendarMemoryCache : IEconomicCalendarMemoryCache
{
    private readonly TimeSpan _cacheValidityTimeSpan;
    private readonly ITimeService _timeService;
    /// <summary>
    /// This is null until the first successful store, and while it is null every read misses.
    /// </summary>
    private DateTime? _dataExpirationTimeStamp;
    /// <summary>
    /// The range covered by the stored events. It only has meaning once _dataExpirationTimeStamp
    /// has been set.
    /// </summary>
    private DateTimeInterval _dataInterval;
    /// <summary>
    /// Events are keyed by id, so reloading an overlapping range replaces events instead of
    /// duplicating them.
    /// </summary>
    private readonly Dictionary<string, IEconomicEventInfo> _data = new();

    public EconomicCalendarMemoryCache(TimeSpan cacheValidityTimeSpan, ITimeService timeService)
    {
        _cacheValidityTimeSpan = cacheValidityTimeSpan;
        _timeService = timeService;
    }

    public bool TryStoreData(DateTimeInterval interval, IEconomicEventInfo[] events, out DateTime cacheExpirationDateTime)
    {
        // Without server time no expiry can be computed, so nothing is stored.
        if (!_timeService.IsReady || _timeService.ServerUtcNow is not { } now)
        {
            cacheExpirationDateTime = default;

            return false;
        }

        // Merging needs an unexpired cache and an overlapping range. The existing expiry is kept,
        // so merged events expire together with the older data.
        if (_dataExpirationTimeStamp is { } expirationDateTime &&
            expirationDateTime > now &&
            _dataInterval.HasIntersectionWith(interval))
        {
            MergeData(interval, events);
            cacheExpirationDateTime = expirationDateTime;

            return true;
        }

        // Otherwise the old data is dropped and a new expiry starts from now. For example, a
        // 30-minute validity stored at 12:00 expires at 12:30.
        OverWriteData(interval, events);
        cacheExpirationDateTime = now + _cacheValidityTimeSpan;
        _dataExpirationTimeStamp = cacheExpirationDateTime;

        return true;
    }

    public bool TryGetData(DateTimeInterval interval, out IEconomicEventInfo[] events, out DateTime expirationDateTime)
    {
        // A hit needs the whole requested interval to lie inside the cached range; a partial
        // overlap counts as a miss.
        if (_timeService.IsReady &&
            _dataExpirationTimeStamp > _timeService.ServerUtcNow &&
            _dataInterval.Contains(interval))
        {
            // Only events inside the requested interval are returned, not everything in the cached
            // range.
            events = _data.Values.Where(info => interval.Contains(info.UtcDateTime)).ToArray();
            expirationDateTime = _dataExpirationTimeStamp.Value;

            return true;
        }

        events = null;
        expirationDateTime = default;

        return false;
    }

    /// <summary>
    /// While the cache is valid, the desired range is widened to span the cached range too, and the
    /// following store then merges into it. When the cache is not valid, the desired range is
    /// returned unchanged.
    /// </summary>
    public DateTimeInterval GetOptimalIntervalForRequest(DateTimeInterval desiredInterval)
    {
        if (_timeService.IsReady &&
            _timeService.ServerUtcNow is { } now &&
            _dataExpirationTimeStamp is { } expirationDateTime &&
            expirationDateTime > now)
        {
            var from = _dataInterval.From.Min(desiredInterval.From);
            var to = _dataInterval.To.Max(desiredInterval.To);

            return new DateTimeInterval(from, to);
        }

        return desiredInterval;
    }

    private void OverWriteData(DateTimeInterval interval, IEconomicEventInfo[] events)
    {
        _data.Clear();
        StoreEvents(events);
        _dataInterval = interval;
    }

    /// <summary>
    /// This runs only when the two ranges intersect, so their combined span leaves no uncovered
    /// gap.
    /// </summary>
    private void MergeData(DateTimeInterval interval, IEconomicEventInfo[] events)
    {
        StoreEvents(events);

        var from = _dataInterval.From.Min(interval.From);
        var to = _dataInterval.To.Max(interval.To);
        _dataInterval = new DateTimeInterval(from, to);
    }

    private void StoreEvents(IEconomicEventInfo[] events)
    {
        foreach (var eventInfo in events)
        {
            // Assigning through the indexer overwrites an event with the same id instead of
            // throwing.
            _data[eventInfo.Id] = eventInfo;
        }
    }
}
