/*
 * Adds no data of its own; the screen name passes straight to the base record.
 */
namespace Mobile.Domain.Analytic.Events.Plugins
{
    public sealed record WebviewPluginsOpenTapEvent : AnalyticEventWithTopScreenName
    {
        public WebviewPluginsOpenTapEvent(string screenName) : base(screenName)
        {
        }
    }
}
