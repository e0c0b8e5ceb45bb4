/*
 * Returns the chart color configuration for a given theme.
 */
using Mobile.Domain.Application.Themes;

namespace Mobile.ViewModels.Chart.Colors
{
	public interface IColorConfigurationProvider
	{
		IChartColorConfiguration GetConfiguration(Theme theme);
	}
}
