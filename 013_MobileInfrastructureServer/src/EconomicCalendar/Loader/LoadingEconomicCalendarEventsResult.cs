/*
 * Holds the outcome of one calendar load: the success flag from PromiseResult plus the events
 * array. The private constructor means instances come only from the two factory methods.
 */
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.EconomicCalendar.Loader;

public class LoadingEconomicCalendarEventsResult : PromiseResult
{
    public IEconomicEventInfo[] Events { get; }

    private LoadingEconomicCalendarEventsResult(bool succeed, IEconomicEventInfo[] events)
        : base(succeed)
    {
        Events = events;
    }

    public static LoadingEconomicCalendarEventsResult CreateSuccess(IEconomicEventInfo[] events)
    {
        return new LoadingEconomicCalendarEventsResult(true, events);
    }

    /// <summary>
    /// A failure leaves Events null, so readers must check Succeed before using it.
    /// </summary>
    public static LoadingEconomicCalendarEventsResult CreateFailure()
    {
        return new LoadingEconomicCalendarEventsResult(false, null);
    }
}
