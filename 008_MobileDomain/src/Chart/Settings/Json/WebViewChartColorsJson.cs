using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.Settings.Json;

/// <summary>
/// Chart colours of both themes as the web view sends and receives them.
/// </summary>
public class WebViewChartColorsJson
{
	[JsonPropertyName("lightTheme")]
	public WebViewChartThemeColorsJson LightTheme { get; set; } = new();

	[JsonPropertyName("darkTheme")]
	public WebViewChartThemeColorsJson DarkTheme { get; set; } = new();
}
