/*
 * Maps each web app kind to the hash fragment route appended to a base URI. Kinds absent here get
 * an empty URL from the web view cache base.
 */
using System.Collections.Frozen;

namespace Mobile.ViewModels.Services.WebViews;
public class WebViewUrls
{
	public static FrozenDictionary<WebAppKind, string> Map { get; } = new Dictionary<WebAppKind, string>
	{
		{ WebAppKind.ChartSettings, "#/chart-settings" },
		{ WebAppKind.Onboarding, "#/onboarding" },
		{ WebAppKind.BrokerSelection, "#/broker-selection" }
	}.ToFrozenDictionary();
}
