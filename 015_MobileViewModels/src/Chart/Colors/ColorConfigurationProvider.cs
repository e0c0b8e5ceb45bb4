/*
 * Chooses between the two injected chart color configurations by theme. Only Theme.Light selects
 * the light configuration. Every other Theme value, including any added later, falls through to
 * the dark one.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;

namespace Mobile.ViewModels.Chart.Colors
{
	[Export(typeof(IColorConfigurationProvider))]
	public sealed class ColorConfigurationProvider : IColorConfigurationProvider
	{
		private readonly IChartDarkThemeConfiguration _darkThemeConfiguration;
		private readonly IChartLightThemeConfiguration _lightThemeConfiguration;

		public ColorConfigurationProvider(IChartDarkThemeConfiguration darkThemeConfiguration, IChartLightThemeConfiguration lightThemeConfiguration)
		{
			_darkThemeConfiguration = darkThemeConfiguration;
			_lightThemeConfiguration = lightThemeConfiguration;
		}

		public IChartColorConfiguration GetConfiguration(Theme theme) =>
			theme == Theme.Light ? _lightThemeConfiguration : _darkThemeConfiguration;
	}
}
