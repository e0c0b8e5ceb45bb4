/*
 * A marker that lets the light theme configuration be resolved on its own.
 */
namespace Mobile.ViewModels.Chart.Colors
{
	public interface IChartLightThemeConfiguration : IChartColorConfiguration
	{
	}
}
