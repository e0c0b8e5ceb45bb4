/*
 * Analytics event carrying the screen name and reason for a webview plugin error.
 */
namespace Mobile.Domain.Analytic.Events.Plugins;


/// <summary>
/// ScreenName goes to the base record; Reason is held only here.
/// </summary>
public record WebviewPluginsErrorEvent(string ScreenName, string Reason) : AnalyticEventWithTopScreenName(ScreenName)
{


}
