/*
 * Adds a reason string to the base screen name; the private field takes part in record equality,
 * so events with the same screen name but different reasons compare unequal.
 */
namespace Mobile.Domain.Analytic.Events.Plugins
{
    public sealed record WebviewPluginsReportEvent : AnalyticEventWithTopScreenName
    {
        private readonly string _reason;
        public WebviewPluginsReportEvent(string screenName, string reason) : base(screenName)
        {
            _reason = reason;
        }

        public string Reason => _reason;
    }
}
