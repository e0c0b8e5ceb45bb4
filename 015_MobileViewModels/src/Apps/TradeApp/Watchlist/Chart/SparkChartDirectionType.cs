/*
 * Three-way direction for the spark chart. Neutral, as the first member, is the default value.
 */
namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Chart;

public enum SparkChartDirectionType
{
    Neutral,
    Positive,
    Negative
}
