/*
 * Carries the result of fetching one economic event by id: success with the event, or failure with
 * none.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.EconomicCalendar;

public class GetEconomicEventByIdPromiseResult : PromiseResult
{
    private GetEconomicEventByIdPromiseResult(bool succeed, IEconomicEventInfo eventInfo)
        : base(succeed)
    {
        EventInfo = eventInfo;
    }

    public IEconomicEventInfo EventInfo { get; }

    public static GetEconomicEventByIdPromiseResult CreateSuccess(IEconomicEventInfo eventInfo)
    {
        // A null event makes this a failure, so Succeed being true always means EventInfo is
        // non-null.
        return new GetEconomicEventByIdPromiseResult(eventInfo != null, eventInfo);
    }

    public static GetEconomicEventByIdPromiseResult CreateFailure()
    {
        return new GetEconomicEventByIdPromiseResult(false, null);
    }
}
