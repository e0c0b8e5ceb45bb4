/*
 * A marker that lets the dark theme configurable provider be resolved separately.
 */
namespace Mobile.ViewModels.Chart.Colors
{
	public interface IConfigurableChartColorProviderDarkTheme : IConfigurableChartColorProvider
	{
	}
}
