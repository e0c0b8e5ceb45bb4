using Core.Tools.System;

namespace Mobile.ViewModels.Chart.Colors
{
	public interface IChartDarkThemeConfiguration
	{
		Argb PanelTitleForeground { get; }
		Argb AxisSeparator { get; }
		Argb CrosshairPrimeStroke { get; }
		Argb ToolsPanelBackground { get; }
		Argb ConnectionStatusPanelBackgroundArgb { get; }
	}
}
