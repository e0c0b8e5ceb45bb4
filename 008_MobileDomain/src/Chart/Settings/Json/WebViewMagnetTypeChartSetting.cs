/*
 * Immutable chart setting that pairs a setting type with a magnet type value, read-only after
 * construction.
 */
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Chart.Settings.Json;

public sealed class WebViewMagnetTypeChartSetting : IWebViewChartSetting
{
	public WebViewMagnetTypeChartSetting(ChartSettingTypes settingType, MagnetType value)
	{
		SettingType = settingType;
		Value = value;
	}

	public ChartSettingTypes SettingType { get; }

	public MagnetType Value { get; }
}
