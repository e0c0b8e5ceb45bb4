/*
 * Carries no data of its own and hands the screen name to the base.
 */
namespace Mobile.Domain.Analytic.Events.Plugins
{
    public sealed record WebviewPluginsPanelOpenEvent : AnalyticEventWithTopScreenName
    {
        public WebviewPluginsPanelOpenEvent(string screenName) : base(screenName)
        {
        }
    }
}
