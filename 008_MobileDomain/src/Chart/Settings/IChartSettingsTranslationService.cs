/*
 * Builds the current chart settings DTO and applies either one bool setting or the magnet type.
 */
using Mobile.Domain.Chart.Settings.Json;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Chart.Settings;

public interface IChartSettingsTranslationService
{
	ChartSettingsRootDto GetCurrentChartSettings();

	bool SetBoolChartSetting(ChartSettingTypes setting, bool value);

	void SetMagnetTypeSetting(MagnetType value);
}
