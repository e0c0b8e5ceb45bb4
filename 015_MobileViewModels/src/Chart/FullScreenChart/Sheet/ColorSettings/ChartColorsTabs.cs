/*
 * Names the tabs of the chart color settings, with fixed integer values from 0 to 7.
 */
namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public enum ChartColorsTabs
{
    General = 0,
    Candlesticks = 1,
    BarChart = 2,
    DotsChart = 3,
    LineChart = 4,
    AreaChart = 5,
    PriceLines = 6,
    Trades = 7,
}
