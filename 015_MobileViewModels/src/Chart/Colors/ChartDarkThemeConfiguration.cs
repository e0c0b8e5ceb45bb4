/*
 * Dark-theme chart configuration. It gives fixed colors for the panel title, axis separator,
 * crosshairs, tools panel, connection status panel and invalid-data warning. The base class
 * receives the dark-theme configurable color provider from the constructor.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.ViewModels.Chart.Settings.Theme;

namespace Mobile.ViewModels.Chart.Colors
{
	[Export(typeof(IChartDarkThemeConfiguration))]
	public sealed class ChartDarkThemeConfiguration : ChartThemeConfigurationBase, IChartDarkThemeConfiguration
	{
		/// <summary>
		/// Getter-only initializers create each value once per instance and then return it
		/// unchanged on every read.
		/// </summary>
		public override Argb PanelTitleForeground { get; } = Argb.From(255, 255, 255, 255);
		public override Argb AxisSeparator { get; } = Argb.From(178, 255, 255, 255);
		public override Argb CrosshairMeasureStroke { get; } = Argb.From(255, 202, 74, 103);
		public override Argb CrosshairPrimeStroke { get; } = Argb.From(255, 70, 129, 212);
		public override Argb ToolsPanelBackground { get; } = Argb.From(255, 41, 41, 41);
		public override Argb ToolsPanelTint { get; } = Argb.From(255, 169, 169, 169);
		public override Argb ConnectionStatusPanelBackgroundArgb { get; } = Argb.From(30, 255, 255, 255);
		public override Argb ConnectionStatusPanelTextArgb { get; } = Argb.From(255, 178, 178, 178);
		public override Argb InvalidDataWarningTextArgb { get; } = Argb.From(255, 15, 255, 255);

		public ChartDarkThemeConfiguration(IConfigurableChartColorProviderDarkTheme themeColorProvider) : base(themeColorProvider)
		{
		}
	}
}
