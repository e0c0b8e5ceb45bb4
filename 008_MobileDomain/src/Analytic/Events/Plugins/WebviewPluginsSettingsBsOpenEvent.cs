/*
 * Only forwards the screen name to its base, so equality between its instances rests on base data
 * alone.
 */
namespace Mobile.Domain.Analytic.Events.Plugins
{
    public sealed record WebviewPluginsSettingsBsOpenEvent : AnalyticEventWithTopScreenName
    {
        public WebviewPluginsSettingsBsOpenEvent(string screenName) : base(screenName)
        {
        }
    }
}
