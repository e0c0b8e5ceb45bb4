/*
 * A single shared instance that hands the dark theme defaults and the dark theme persistence
 * service to the base provider. All of the behaviour is in ConfigurableChartColorProviderBase.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Colors.Persistence;
using Mobile.ViewModels.Chart.Colors.Schemes;

namespace Mobile.ViewModels.Chart.Colors
{
	[Export(InstanceKind.SingleInstance, typeof(IConfigurableChartColorProviderDarkTheme))]
	public sealed class ConfigurableChartColorProviderDarkTheme : ConfigurableChartColorProviderBase, IConfigurableChartColorProviderDarkTheme
	{
		public ConfigurableChartColorProviderDarkTheme(IDarkThemeDefaultChartColorProvider defaultColorProvider,
			IDarkThemeChartColorsPersistenceService persistenceService)
			: base(defaultColorProvider, persistenceService)
		{
		}
	}
}
