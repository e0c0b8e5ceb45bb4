/*
 * Exposes the chart's colours for a theme: most properties read the configurable palette through
 * one provider lookup on every get, so nothing is cached here, while nine abstract properties are
 * left to the subclass. The provider's ColorsChanged is forwarded as this object's own
 * ColorsChanged, which is the only change signal listeners get, since the subclass colours have no
 * event path of their own. Tick area fills are derived from the ask and bid line colours by
 * swapping in a fixed alpha.
 */
using System;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Colors;

namespace Mobile.ViewModels.Chart.Settings.Theme
{
	/// <summary>
	/// Maps the theme's configurable palette to the chart's elements; every read asks the palette,
	/// so a changed colour shows on the next draw. The theme's fixed colours come from the subclass.
	/// </summary>
	public abstract class ChartThemeConfigurationBase : IChartColorConfiguration
	{
		/// <summary>
		/// Tick areas are filled with the ask or bid line colour at this alpha.
		/// </summary>
		private const byte TickAreaFillAlpha = 64;

		/// <summary>
		/// Set once in the constructor and read on every colour get; the subscription made there is
		/// what makes ColorsChanged fire.
		/// </summary>
		private readonly IConfigurableChartColorProvider _themeColorProvider;

		protected ChartThemeConfigurationBase(IConfigurableChartColorProvider themeColorProvider)
		{
			_themeColorProvider = themeColorProvider;
			_themeColorProvider.ColorsChanged += OnColorsChanged;
		}

		/// <summary>
		/// Single lookup behind every palette-backed property; no value is stored, so two reads can
		/// differ if the palette changed between them.
		/// </summary>
		private Argb Get(ChartColorParameter parameter) => _themeColorProvider.GetColor(parameter);

		public Argb Background => Get(ChartColorParameter.Background);
		public Argb AxisLabelForeground => Get(ChartColorParameter.Foreground);
		public Argb GridStroke => Get(ChartColorParameter.Grid);
		public Argb PeriodSeparatorsStroke => Get(ChartColorParameter.PeriodSeparators);
		public Argb TickVolumeFill => Get(ChartColorParameter.TickVolume);

		public Argb UpBarOutline => Get(ChartColorParameter.BullOutline);
		public Argb UpBarFill => Get(ChartColorParameter.BullFill);
		public Argb DownBarOutline => Get(ChartColorParameter.BearOutline);
		public Argb DownBarFill => Get(ChartColorParameter.BearFill);
		public Argb UpBarOutlineHeikinAshi => Get(ChartColorParameter.BullOutlineHeikinAshi);
		public Argb UpBarFillHeikinAshi => Get(ChartColorParameter.BullFillHeikinAshi);
		public Argb DownBarOutlineHeikinAshi => Get(ChartColorParameter.BearOutlineHeikinAshi);
		public Argb DownBarFillHeikinAshi => Get(ChartColorParameter.BearFillHeikinAshi);
		public Argb BullBarChart => Get(ChartColorParameter.BullBarChart);
		public Argb BearBarChart => Get(ChartColorParameter.BearBarChart);
		public Argb BullBarChartHeikinAshi => Get(ChartColorParameter.BullBarChartHeikinAshi);
		public Argb BearBarChartHeikinAshi => Get(ChartColorParameter.BearBarChartHeikinAshi);

		public Argb AreaStrokeArgb => Get(ChartColorParameter.AreaChartLine);
		public Argb AreaFill => Get(ChartColorParameter.AreaChartFill);
		public Argb LineChartStroke => Get(ChartColorParameter.LineChartLine);
		/// <summary>
		/// Dots share the line chart's parameter instead of having one of their own, so changing
		/// LineChartLine recolours both.
		/// </summary>
		public Argb DotsChartStroke => Get(ChartColorParameter.LineChartLine);

		public Argb AskPriceChartLine => Get(ChartColorParameter.AskPriceLine);
		public Argb BidPriceChartLine => Get(ChartColorParameter.BidPriceLine);
		public Argb BuyLines => Get(ChartColorParameter.BuyLines);
		public Argb SellLines => Get(ChartColorParameter.SellLines);

		public Argb TickT1LinesAskChartStroke => Get(ChartColorParameter.AskLine);
		public Argb TickT1LinesBidChartStroke => Get(ChartColorParameter.BidLine);
		public Argb TickT1DotsAskChartStroke => Get(ChartColorParameter.AskDot);
		public Argb TickT1DotsBidChartStroke => Get(ChartColorParameter.BidDot);
		/// <summary>
		/// Area strokes reuse the plain ask and bid line colours, so the lines look the same in the
		/// lines and area styles.
		/// </summary>
		public Argb TickT1AreaLinesAskChartStroke => Get(ChartColorParameter.AskLine);
		public Argb TickT1AreaLinesBidChartStroke => Get(ChartColorParameter.BidLine);
		/// <summary>
		/// For example, an AskLine colour with alpha 255 gives a fill with alpha 64 and the same R,
		/// G and B.
		/// </summary>
		public Argb TickT1AskAreaFill => WithAlpha(Get(ChartColorParameter.AskLine), TickAreaFillAlpha);
		public Argb TickT1BidAreaFill => WithAlpha(Get(ChartColorParameter.BidLine), TickAreaFillAlpha);

		public abstract Argb PanelTitleForeground { get; }
		public abstract Argb AxisSeparator { get; }
		public abstract Argb CrosshairMeasureStroke { get; }
		public abstract Argb CrosshairPrimeStroke { get; }
		public abstract Argb ToolsPanelBackground { get; }
		public abstract Argb ToolsPanelTint { get; }
		public abstract Argb ConnectionStatusPanelBackgroundArgb { get; }
		public abstract Argb ConnectionStatusPanelTextArgb { get; }
		public abstract Argb InvalidDataWarningTextArgb { get; }

		/// <summary>
		/// Raised only through OnColorsChanged; as a field-like event it cannot be invoked directly
		/// by subclasses.
		/// </summary>
		public event Action ColorsChanged;

		private void OnColorsChanged() => ColorsChanged.Raise();

		/// <summary>
		/// Argb is rebuilt with alpha first, then R, G and B; the source alpha is replaced, not
		/// multiplied.
		/// </summary>
		private static Argb WithAlpha(Argb argb, byte alpha) => new(alpha, argb.R, argb.G, argb.B);
	}
}
