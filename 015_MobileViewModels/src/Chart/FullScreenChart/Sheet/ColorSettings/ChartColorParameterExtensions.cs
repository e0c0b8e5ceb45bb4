/*
 * Maps every chart colour parameter to the localized title shown on its colour row, through one
 * switch expression over the enum.
 */
using System;
using Mobile.Domain.Chart;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

/// <summary>
/// Several parameters share one title. BidDot and BidLine both show Bid, and AskDot and AskLine
/// both show Ask. LineChartFill shows the same area-fill title as AreaChartFill, so a row's title
/// alone does not identify its parameter. BuyDirection and SellDirection reuse the general Buy and
/// Sell strings rather than chart-specific ones. Titles are read from MobileStrings on every call,
/// so they follow that class's current values. A value added to ChartColorParameter needs its own
/// arm here; otherwise GetTitle throws ArgumentOutOfRangeException, naming the parameter argument
/// and carrying the unmatched value.
/// </summary>
public static class ChartColorParameterExtensions
{
    /// <summary>
    /// The row title of a colour parameter. Heikin-Ashi parameters share the title of their regular
    /// counterpart, since the sheet shows one family at a time. An unlisted value throws.
    /// </summary>
    public static string GetTitle(this ChartColorParameter parameter) =>
        parameter switch
        {
            ChartColorParameter.Background => MobileStrings.Chart_Background,
            ChartColorParameter.Foreground => MobileStrings.Chart_Foreground,
            ChartColorParameter.Grid => MobileStrings.Chart_Grid,
            ChartColorParameter.PeriodSeparators => MobileStrings.Chart_PeriodSeparators,
            ChartColorParameter.TickVolume => MobileStrings.Chart_TickVolume,
            ChartColorParameter.BullOutline or ChartColorParameter.BullOutlineHeikinAshi => MobileStrings.Chart_BullOutline,
            ChartColorParameter.BullFill or ChartColorParameter.BullFillHeikinAshi => MobileStrings.Chart_BullFill,
            ChartColorParameter.BearOutline or ChartColorParameter.BearOutlineHeikinAshi => MobileStrings.Chart_BearOutline,
            ChartColorParameter.BearFill or ChartColorParameter.BearFillHeikinAshi => MobileStrings.Chart_BearFill,
            ChartColorParameter.BidDot or ChartColorParameter.BidLine => MobileStrings.Bid,
            ChartColorParameter.AskDot or ChartColorParameter.AskLine => MobileStrings.Ask,
            ChartColorParameter.AreaChartLine or ChartColorParameter.AreaChartLineHeikinAshi => MobileStrings.Chart_AreaLine,
            ChartColorParameter.AreaChartFill or ChartColorParameter.AreaChartFillHeikinAshi => MobileStrings.Chart_AreaFill,
            ChartColorParameter.AskPriceLine => MobileStrings.Chart_AskPriceLine,
            ChartColorParameter.BidPriceLine => MobileStrings.Chart_BidPriceLine,
            ChartColorParameter.BuyDirection => MobileStrings.Buy,
            ChartColorParameter.SellDirection => MobileStrings.Sell,
            ChartColorParameter.BearBarChart or ChartColorParameter.BearBarChartHeikinAshi => MobileStrings.Chart_BarBear,
            ChartColorParameter.BullBarChart or ChartColorParameter.BullBarChartHeikinAshi => MobileStrings.Chart_BarBull,
            ChartColorParameter.AreaChartBidLine => MobileStrings.Chart_AreaBidLine,
            ChartColorParameter.AreaChartBidFill => MobileStrings.Chart_AreaBidFill,
            ChartColorParameter.AreaChartAskLine => MobileStrings.Chart_AreaAskLine,
            ChartColorParameter.AreaChartAskFill => MobileStrings.Chart_AreaAskFill,
            ChartColorParameter.BuyLines => MobileStrings.Chart_BuyLines,
            ChartColorParameter.SellLines => MobileStrings.Chart_SellLines,
            ChartColorParameter.LineChartLine => MobileStrings.Chart_LineChart,
            ChartColorParameter.LineChartFill => MobileStrings.Chart_AreaFill,
            ChartColorParameter.PriceLineText => MobileStrings.Chart_PriceLineText,
            ChartColorParameter.PriceScalePulse => MobileStrings.Chart_PriceScalePulse,
            ChartColorParameter.CrosshairHorLine => MobileStrings.Chart_CrosshairHorLine,
            ChartColorParameter.LastPriceLine => MobileStrings.Chart_LastPriceLine,
            ChartColorParameter.DotChartHighLine => MobileStrings.Chart_DotHighLine,
            ChartColorParameter.DotChartLowLine => MobileStrings.Chart_DotLowLine,
            ChartColorParameter.LineChartMidLine => MobileStrings.Chart_LineMidLine,
            _ => throw new ArgumentOutOfRangeException(nameof(parameter), parameter, null),
        };
}
