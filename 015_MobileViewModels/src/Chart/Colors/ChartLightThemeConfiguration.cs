/*
 * Supplies the light theme's fixed overrides of the base chart colors, while the base class
 * receives the configurable light palette provider. Argb.From takes alpha first, then red, green
 * and blue. This puts the axis separator and the connection status background on translucent
 * black, with alpha 178 and 30.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.ViewModels.Chart.Settings.Theme;

namespace Mobile.ViewModels.Chart.Colors
{
	[Export(typeof(IChartLightThemeConfiguration))]
	public sealed class ChartLightThemeConfiguration : ChartThemeConfigurationBase, IChartLightThemeConfiguration
	{
		public override Argb PanelTitleForeground { get; } = Argb.From(255, 0, 0, 0);
		public override Argb AxisSeparator { get; } = Argb.From(178, 0, 0, 0);
		public override Argb CrosshairMeasureStroke { get; } = Argb.From(255, 202, 74, 103);
		public override Argb CrosshairPrimeStroke { get; } = Argb.From(255, 70, 129, 212);
		public override Argb ToolsPanelBackground { get; } = Argb.From(255, 245, 245, 245);
		public override Argb ToolsPanelTint { get; } = Argb.From(255, 97, 97, 97);
		public override Argb ConnectionStatusPanelBackgroundArgb { get; } = Argb.From(30, 0, 0, 0);
		public override Argb ConnectionStatusPanelTextArgb { get; } = Argb.From(255, 97, 97, 97);
		public override Argb InvalidDataWarningTextArgb { get; } = Argb.From(255, 240, 88, 36);

		public ChartLightThemeConfiguration(IConfigurableChartColorProviderLightTheme themeColorProvider) : base(themeColorProvider)
		{
		}
	}
}
