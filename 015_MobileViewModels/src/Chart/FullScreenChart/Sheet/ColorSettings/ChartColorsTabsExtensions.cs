/*
 * Maps each chart colors tab to its localized title from MobileStrings, which
 * ChartColorSettingsTabViewModel uses as its Title. Any value outside the eight known tabs throws
 * ArgumentOutOfRangeException.
 */
using System;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public static class ChartColorsTabsExtensions
{
    public static string GetTabTitle(this ChartColorsTabs tab)
    {
        return tab switch
        {
            ChartColorsTabs.General => MobileStrings.General,
            ChartColorsTabs.Candlesticks => MobileStrings.Candlesticks,
            ChartColorsTabs.Trades => MobileStrings.Chart_Trades,
            ChartColorsTabs.BarChart => MobileStrings.Chart_BarChart,
            ChartColorsTabs.DotsChart => MobileStrings.Chart_DotsChart,
            ChartColorsTabs.LineChart => MobileStrings.Chart_LineChart,
            ChartColorsTabs.AreaChart => MobileStrings.Chart_AreaChart,
            ChartColorsTabs.PriceLines => MobileStrings.Chart_PriceLines,
            _ => throw new ArgumentOutOfRangeException(nameof(tab), tab, null),
        };
    }
}
