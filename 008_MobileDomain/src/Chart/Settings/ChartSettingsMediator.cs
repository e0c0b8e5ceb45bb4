/*
 * Lets the chart settings screen and the web views reach each other through one shared singleton.
 * The screen stores a delegate for each action through the Register methods, and callers then use
 * the matching Handle or Post method, which forwards to whatever delegate is stored at that
 * moment. A delegate stays reachable until its Unregister call clears it.
 */
using Core.Container;
using Mobile.Domain.Chart.Settings.Json;

namespace Mobile.Domain.Chart.Settings;

/// <summary>
/// Passes chart settings between the web views and the chart settings screen. Each action holds
/// the handler registered last; without one, Handle and Post do nothing (a set reports failure and
/// a get returns null).
/// </summary>
[Export(InstanceKind.Singleton, typeof(IChartSettingsMediator))]
public sealed class ChartSettingsMediator : IChartSettingsMediator
{
	private Func<ChartSettingsRootDto, WebViewActionResult>? _setChartSettingsHandler;
	private Func<ChartSettingsRootDto>? _getChartSettingsHandler;
	private Action<ChartSettingsRootDto>? _postChartSettingsHandler;
	private Action? _goToChartColorHandler;

	public void RegisterSetChartSettingsHandler(Func<ChartSettingsRootDto, WebViewActionResult> handler) => _setChartSettingsHandler = handler;

	public void RegisterGetChartSettingsHandler(Func<ChartSettingsRootDto> handler) => _getChartSettingsHandler = handler;

	public void RegisterPostChartSettingsHandler(Action<ChartSettingsRootDto> handler) => _postChartSettingsHandler = handler;

	public void RegisterGoToChartColorHandler(Action handler) => _goToChartColorHandler = handler;

	/// <summary>
	/// Each Unregister clears whatever handler is stored, even one registered by another owner
	/// after this caller's own.
	/// </summary>
	public void UnregisterSetChartSettingsHandler() => _setChartSettingsHandler = null;

	public void UnregisterGetChartSettingsHandler() => _getChartSettingsHandler = null;

	public void UnregisterPostChartSettingsHandler() => _postChartSettingsHandler = null;

	public void UnregisterGoToChartColorHandler() => _goToChartColorHandler = null;

	public WebViewActionResult HandleSetChartSettings(ChartSettingsRootDto settings)
	{
		// Copying the field to a local means the null check and the call use the same delegate,
		// even if it is unregistered in between.
		var handler = _setChartSettingsHandler;
		return handler != null
			? handler(settings)
			: WebViewActionResult.Failure("Chart settings cannot be set now");
	}

	public ChartSettingsRootDto HandleGetChartSettings() => _getChartSettingsHandler?.Invoke();

	public void HandleGoToChartColor() => _goToChartColorHandler?.Invoke();

	public void PostChartSettings(ChartSettingsRootDto settings) => _postChartSettingsHandler?.Invoke(settings);
}
