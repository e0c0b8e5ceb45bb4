/*
 * Wraps the result of an economic calendar load. Success carries the events and their cache
 * expiry; failure carries an empty event array.
 */
using System;
using Mobile.Domain.Promises;

namespace Mobile.Domain.EconomicCalendar;

/// <summary>
/// Events loaded for an interval, and when the cached copy they came from expires.
/// </summary>
public class LoadingEconomicCalendarResult : PromiseResult
{
    private LoadingEconomicCalendarResult(bool succeed, IEconomicEventInfo[] events, DateTime expirationDateTime)
        : base(succeed)
    {
        Events = events;
        ExpirationDateTime = expirationDateTime;
    }

    public IEconomicEventInfo[] Events { get; }

    public DateTime ExpirationDateTime { get; }

    public static LoadingEconomicCalendarResult CreateSuccess(IEconomicEventInfo[] events, DateTime expirationDateTime)
    {
        // A null array is replaced with an empty one, so Events is never null on either path.
        return new LoadingEconomicCalendarResult(true, events ?? Array.Empty<IEconomicEventInfo>(), expirationDateTime);
    }

    public static LoadingEconomicCalendarResult CreateFailure()
    {
        // Failure carries default(DateTime), which is DateTime.MinValue, as its expiry.
        return new LoadingEconomicCalendarResult(false, Array.Empty<IEconomicEventInfo>(), default);
    }
}
