/*
 * Maps chart plot types to localized display names and groups them as close-only kinds (area,
 * lines, dots) or the rest (candles, bars).
 */
using System;
using Mobile.Domain.Chart;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Extensions
{
    public static class ChartPlotTypeExtensions
    {
        public static string ToDisplayName(this ChartPlotType chartPlotType)
        {
            // Unknown values throw ArgumentOutOfRangeException carrying the value, so a new plot
            // type needs an arm in both switches.
            return chartPlotType switch
            {
                ChartPlotType.Bars => MobileStrings.Chart_BarChart,
                ChartPlotType.Candles => MobileStrings.Chart_Candlesticks,
                ChartPlotType.Lines => MobileStrings.Chart_LineChart,
                ChartPlotType.Dots => MobileStrings.Chart_DotsChart,
                ChartPlotType.Area => MobileStrings.Chart_Area,
                _ => throw new ArgumentOutOfRangeException(nameof(chartPlotType), chartPlotType, null),
            };
        }

        public static bool IsCloseOnlyType(this ChartPlotType chartPlotType)
        {
            // Candles and bars give false, and area, lines and dots give true; together the two
            // groups cover all five named types.
            return chartPlotType switch
            {
                ChartPlotType.Candles or ChartPlotType.Bars => false,
                ChartPlotType.Area or ChartPlotType.Lines or ChartPlotType.Dots => true,
                _ => throw new ArgumentOutOfRangeException(nameof(chartPlotType), chartPlotType, null),
            };
        }
    }
}
