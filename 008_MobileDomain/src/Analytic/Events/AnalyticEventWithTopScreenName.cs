/*
 * Base record for analytics events that carry a screen name, set once by derived constructors.
 */
namespace Mobile.Domain.Analytic.Events;

public abstract record AnalyticEventWithTopScreenName : IAnalyticEvent
{
    protected AnalyticEventWithTopScreenName(string screenName)
    {
        ScreenName = screenName;
    }

    public string ScreenName { get; }
}
