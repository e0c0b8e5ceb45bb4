/*
 * Sealed analytic event record holding only a screen name, which it forwards to its base.
 */
namespace Mobile.Domain.Analytic.Events.Plugins;

public sealed record WebviewPluginsBsOpenEvent : AnalyticEventWithTopScreenName
{
	public WebviewPluginsBsOpenEvent(string screenName) : base(screenName)
	{
	}
}
