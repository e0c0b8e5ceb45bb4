/*
 * Declares Register and Unregister pairs for four handler kinds, plus Handle methods and
 * PostChartSettings that take or return ChartSettingsRootDto; only the Set path returns a
 * WebViewActionResult.
 */
using Mobile.Domain.Chart.Settings.Json;

namespace Mobile.Domain.Chart.Settings;

public interface IChartSettingsMediator
{
	void RegisterSetChartSettingsHandler(Func<ChartSettingsRootDto, WebViewActionResult> handler);
	void RegisterGetChartSettingsHandler(Func<ChartSettingsRootDto> handler);
	void RegisterPostChartSettingsHandler(Action<ChartSettingsRootDto> handler);
	void RegisterGoToChartColorHandler(Action handler);

	/// <summary>
	/// The Unregister methods take no handler, so they cannot pick one out of several registered
	/// for the same kind.
	/// </summary>
	void UnregisterSetChartSettingsHandler();
	void UnregisterGetChartSettingsHandler();
	void UnregisterPostChartSettingsHandler();
	void UnregisterGoToChartColorHandler();

	WebViewActionResult HandleSetChartSettings(ChartSettingsRootDto settings);
	ChartSettingsRootDto HandleGetChartSettings();
	void HandleGoToChartColor();

	void PostChartSettings(ChartSettingsRootDto settings);
}
