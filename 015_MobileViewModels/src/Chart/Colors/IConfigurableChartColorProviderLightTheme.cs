/*
 * A marker that lets the light theme configurable provider be resolved separately.
 */
namespace Mobile.ViewModels.Chart.Colors
{
	public interface IConfigurableChartColorProviderLightTheme : IConfigurableChartColorProvider
	{
	}
}
