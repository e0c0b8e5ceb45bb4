/*
 * Maps a Theme to the configurable chart color provider for that theme.
 */
using Core.Container;
using Mobile.Domain.Application.Themes;

namespace Mobile.ViewModels.Chart.Colors
{
	public interface IChartColorProviderByThemeProvider
	{
		IConfigurableChartColorProvider GetChartColorProvider(Theme theme);
	}
}
