/*
 * Applies chart colors that arrive as a WebView JSON message and returns a WebViewActionResult.
 */
using Mobile.Domain.Chart.Settings.Json;
using Mobile.Domain.Chart.Settings;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;

public interface ISetChartSettingsPostMessageHandler
{
    WebViewActionResult HandleSetChartColor(WebViewChartColorsJson chartColors);
}
