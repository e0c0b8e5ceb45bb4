/*
 * Picks the configurable chart color provider for a theme. The light-theme and dark-theme
 * providers are injected once and returned by reference, so callers for the same theme always get
 * the same instance.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;

namespace Mobile.ViewModels.Chart.Colors
{
	[Export(typeof(IChartColorProviderByThemeProvider))]
	public class ChartColorProviderByThemeProvider : IChartColorProviderByThemeProvider
	{
		private readonly IConfigurableChartColorProviderDarkTheme _chartColorProviderDarkTheme;
		private readonly IConfigurableChartColorProviderLightTheme _chartColorProviderLightTheme;

		public ChartColorProviderByThemeProvider(
			IConfigurableChartColorProviderDarkTheme chartColorProviderDarkTheme,
			IConfigurableChartColorProviderLightTheme chartColorProviderLightTheme)
		{
			_chartColorProviderDarkTheme = chartColorProviderDarkTheme;
			_chartColorProviderLightTheme = chartColorProviderLightTheme;
		}

		public IConfigurableChartColorProvider GetChartColorProvider(Theme theme)
		{
			// Only Theme.Light gets the light provider; every other theme value falls back to the
			// dark one.
			return theme switch
			{
				Theme.Light => _chartColorProviderLightTheme, _ => _chartColorProviderDarkTheme
			};
		}
	}
}
