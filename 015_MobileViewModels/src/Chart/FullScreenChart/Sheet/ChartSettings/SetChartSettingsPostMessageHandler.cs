/*
 * Applies chart colors sent from the web view and pushes the resulting chart settings back through
 * the mediator. For every ChartColorParameter value, it uses reflection to find the DTO property
 * with the same name, reads its light and dark values, and stores them in the configurable theme
 * providers. It also copies each value into the current-theme provider when it matches the
 * main-thread theme. The providers' ColorsChanged handlers are detached while colors are applied
 * and reattached afterwards, so settings are posted once rather than once per color. Outside that
 * window, any provider color change re-posts the current settings.
 */
using ChartSettingsJson = Mobile.Domain.Chart.Settings.Json.ChartSettingsRootDto;
using Mobile.Domain.Chart.Settings.Json;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using System;
using System.Linq;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.ViewModels.Chart.Colors;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;

[Export(typeof(ISetChartSettingsPostMessageHandler))]
public class SetChartSettingsPostMessageHandler : ISetChartSettingsPostMessageHandler, IDisposable
{
	private readonly IConfigurableChartColorProviderDarkTheme _chartColorProviderDarkTheme;

	private readonly IChartColorProviderForCurrentThemeProvider _chartColorProviderForCurrentThemeProvider;

	private readonly IConfigurableChartColorProviderLightTheme _chartColorProviderLightTheme;

	private readonly IChartSettingsTranslationService _chartSettingsTranslationService;

	private readonly IChartSettingsMediator _chartSettingsMediator;

	private readonly IThemeProvider _themeProvider;

	private static readonly ILogger _logger = LoggerFactory.GetClassLogger("SetChartSettingsPostMessageHandler");

	public SetChartSettingsPostMessageHandler(IChartSettingsMediator chartSettingsMediator, IThemeProvider themeProvider, IChartColorProviderForCurrentThemeProvider chartColorProviderForCurrentThemeProvider, IConfigurableChartColorProviderDarkTheme chartColorProviderDarkTheme, IConfigurableChartColorProviderLightTheme chartColorProviderLightTheme, IChartSettingsTranslationService chartSettingsTranslationService)
	{
		_chartSettingsMediator = chartSettingsMediator;
		_themeProvider = themeProvider;
		_chartColorProviderForCurrentThemeProvider = chartColorProviderForCurrentThemeProvider;
		_chartColorProviderDarkTheme = chartColorProviderDarkTheme;
		_chartColorProviderLightTheme = chartColorProviderLightTheme;
		_chartSettingsTranslationService = chartSettingsTranslationService;
		_chartColorProviderDarkTheme.ColorsChanged += OnColorsChanged;
		_chartColorProviderLightTheme.ColorsChanged += OnColorsChanged;
	}

	/// <summary>
	/// Any exception from applying colors is logged and returned as a failure carrying its message.
	/// Otherwise the result is a success.
	/// </summary>
	public WebViewActionResult HandleSetChartColor(WebViewChartColorsJson chartColors)
	{
		try
		{
			SetColors(chartColors);
		}
		catch (Exception exception)
		{
			_logger.Warn(exception, "Can't set chart colors");
			return WebViewActionResult.Failure("Native side exception: " + exception.Message);
		}
		return WebViewActionResult.Success();
	}

	/// <summary>
	/// Builds the complete current settings object, not only the colors, and posts it through the
	/// mediator.
	/// </summary>
	private void OnColorsChanged()
	{
		ChartSettingsJson currentChartSettings = _chartSettingsTranslationService.GetCurrentChartSettings();
		_chartSettingsMediator.PostChartSettings(currentChartSettings);
	}

	private void SetColors(WebViewChartColorsJson theme)
	{
		// Detaching prevents each SetColor call from triggering a separate settings post.
		_chartColorProviderDarkTheme.ColorsChanged -= OnColorsChanged;
		_chartColorProviderLightTheme.ColorsChanged -= OnColorsChanged;
		try
		{
			// The properties come from the light DTO's runtime type and are reused to read the
			// dark DTO. If the dark object is not an instance of that type, PropertyInfo.GetValue
			// throws.
			var array = theme.LightTheme.GetType().GetProperties();
			var array2 = Enum.GetValues<ChartColorParameter>();
			foreach (var chartColorParameter in array2)
			{
				// First throws if the DTO has no property named after an enum value;
				// HandleSetChartColor turns that into a failure result, and the handlers are re-attached.
				var p = array.First((System.Reflection.PropertyInfo x) => Enum.TryParse<ChartColorParameter>(x.Name, out var named) && named == chartColorParameter);
				var value = p.GetValue(theme.LightTheme);
				// A null light value skips only the light assignment. The dark value for the same
				// parameter is still processed.
				if (value == null)
				{
					_logger.DevError("Chart color dto doesn't have property: " + p.Name);
				}
				else
				{
					// The unboxing cast throws InvalidCastException if the property holds anything
					// other than an Argb.
					Core.Tools.System.Argb argb = (Core.Tools.System.Argb)value;
					_chartColorProviderLightTheme.SetColor(chartColorParameter, argb);
					// The current-theme provider is updated only for the theme that is active on
					// the main thread, so the visible chart follows the matching palette.
					if (_themeProvider.MainThreadTheme == Theme.Light)
					{
						_chartColorProviderForCurrentThemeProvider.CurrentThemeColorProvider.SetColor(chartColorParameter, argb);
					}
				}
				var value2 = p.GetValue(theme.DarkTheme);
				if (value2 == null)
				{
					_logger.DevError("Chart color dto doesn't have property: " + p.Name);
					// A null dark value only skips this parameter's dark assignment, and the loop
					// moves on to the next parameter.
					continue;
				}
				Core.Tools.System.Argb argb2 = (Core.Tools.System.Argb)value2;
				_chartColorProviderDarkTheme.SetColor(chartColorParameter, argb2);
				if (_themeProvider.MainThreadTheme == Theme.Dark)
				{
					_chartColorProviderForCurrentThemeProvider.CurrentThemeColorProvider.SetColor(chartColorParameter, argb2);
				}
			}
		}
		finally
		{
			// The finally block reattaches the handlers even after an exception, so later provider
			// changes still post settings.
			_chartColorProviderDarkTheme.ColorsChanged += OnColorsChanged;
			_chartColorProviderLightTheme.ColorsChanged += OnColorsChanged;
		}
		// This runs only if the loop finished without throwing. With N parameters, up to 2N
		// provider writes lead to a single post.
		OnColorsChanged();
	}

	/// <summary>
	/// Removes the handlers added in the constructor, so the providers no longer keep this instance
	/// alive.
	/// </summary>
	public void Dispose()
	{
		_chartColorProviderDarkTheme.ColorsChanged -= OnColorsChanged;
		_chartColorProviderLightTheme.ColorsChanged -= OnColorsChanged;
	}
}
