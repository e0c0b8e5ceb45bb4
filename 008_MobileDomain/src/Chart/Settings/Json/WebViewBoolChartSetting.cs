/*
 * Immutable chart setting that pairs a setting type with a true or false value.
 */
namespace Mobile.Domain.Chart.Settings.Json;

public sealed class WebViewBoolChartSetting : IWebViewChartSetting
{
	public WebViewBoolChartSetting(ChartSettingTypes settingType, bool value)
	{
		SettingType = settingType;
		Value = value;
	}

	public ChartSettingTypes SettingType { get; }

	public bool Value { get; }
}
