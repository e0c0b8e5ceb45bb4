using System;
using Core.Tools.System;

namespace Mobile.ViewModels.Chart.Colors
{
	/// <summary>
	/// The colours the chart is drawn with in one theme: the user-configurable palette mapped to the
	/// chart's elements, plus the fixed colours of the theme.
	/// </summary>
	public interface IChartColorConfiguration
	{
		Argb Background { get; }
		Argb AxisLabelForeground { get; }
		Argb AxisSeparator { get; }
		Argb GridStroke { get; }
		Argb PeriodSeparatorsStroke { get; }
		Argb TickVolumeFill { get; }
		Argb PanelTitleForeground { get; }

		Argb UpBarOutline { get; }
		Argb UpBarFill { get; }
		Argb DownBarOutline { get; }
		Argb DownBarFill { get; }
		Argb UpBarOutlineHeikinAshi { get; }
		Argb UpBarFillHeikinAshi { get; }
		Argb DownBarOutlineHeikinAshi { get; }
		Argb DownBarFillHeikinAshi { get; }
		Argb BullBarChart { get; }
		Argb BearBarChart { get; }
		Argb BullBarChartHeikinAshi { get; }
		Argb BearBarChartHeikinAshi { get; }

		Argb AreaStrokeArgb { get; }
		Argb AreaFill { get; }
		Argb LineChartStroke { get; }
		Argb DotsChartStroke { get; }

		Argb AskPriceChartLine { get; }
		Argb BidPriceChartLine { get; }
		Argb BuyLines { get; }
		Argb SellLines { get; }

		Argb TickT1LinesAskChartStroke { get; }
		Argb TickT1LinesBidChartStroke { get; }
		Argb TickT1DotsAskChartStroke { get; }
		Argb TickT1DotsBidChartStroke { get; }
		Argb TickT1AreaLinesAskChartStroke { get; }
		Argb TickT1AreaLinesBidChartStroke { get; }
		Argb TickT1AskAreaFill { get; }
		Argb TickT1BidAreaFill { get; }

		Argb CrosshairPrimeStroke { get; }
		Argb CrosshairMeasureStroke { get; }
		Argb ToolsPanelBackground { get; }
		Argb ToolsPanelTint { get; }
		Argb ConnectionStatusPanelBackgroundArgb { get; }
		Argb ConnectionStatusPanelTextArgb { get; }
		Argb InvalidDataWarningTextArgb { get; }

		/// <summary>
		/// Raised after the user changed a colour of this theme's palette.
		/// </summary>
		event Action ColorsChanged;
	}
}
