namespace Mobile.Domain.Chart.Settings.Json;

/// <summary>
/// Chart settings exchanged with the web view: the single settings and the chart colours.
/// </summary>
public class ChartSettingsRootDto
{
	public IWebViewChartSetting[] Settings { get; set; } = Array.Empty<IWebViewChartSetting>();

	public WebViewChartColorsJson? ChartColor { get; set; }
}
