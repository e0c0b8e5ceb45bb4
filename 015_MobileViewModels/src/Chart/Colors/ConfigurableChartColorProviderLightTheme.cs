/*
 * A single shared instance that hands the light theme defaults and the light theme persistence
 * service to the base provider. All of the behaviour is in ConfigurableChartColorProviderBase.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Colors.Persistence;
using Mobile.ViewModels.Chart.Colors.Schemes;

namespace Mobile.ViewModels.Chart.Colors
{
	[Export(InstanceKind.SingleInstance, typeof(IConfigurableChartColorProviderLightTheme))]
	public sealed class ConfigurableChartColorProviderLightTheme : ConfigurableChartColorProviderBase, IConfigurableChartColorProviderLightTheme
	{
		public ConfigurableChartColorProviderLightTheme(ILightThemeDefaultChartColorProvider defaultColorProvider,
			ILightThemeChartColorsPersistenceService persistenceService)
			: base(defaultColorProvider, persistenceService)
		{
		}
	}
}
