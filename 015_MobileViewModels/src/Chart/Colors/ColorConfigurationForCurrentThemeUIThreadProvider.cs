/*
 * Returns the chart color configuration for whatever theme the theme provider reports on the UI
 * thread. Configuration is computed on every read, not cached, so a theme switch is picked up on
 * the next access.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;

namespace Mobile.ViewModels.Chart.Colors
{
	[Export(typeof(IColorConfigurationForCurrentThemeUIThreadProvider))]
	public sealed class ColorConfigurationForCurrentThemeUIThreadProvider : IColorConfigurationForCurrentThemeUIThreadProvider
	{
		private readonly IColorConfigurationProvider _colorConfigurationProvider;
		private readonly IThemeProvider _themeProvider;

		public ColorConfigurationForCurrentThemeUIThreadProvider(IColorConfigurationProvider colorConfigurationProvider, IThemeProvider themeProvider)
		{
			_colorConfigurationProvider = colorConfigurationProvider;
			_themeProvider = themeProvider;
		}

		public IChartColorConfiguration Configuration => _colorConfigurationProvider.GetConfiguration(_themeProvider.UIThreadTheme);
	}
}
