/*
 * Splits the chart width evenly among the bars: 300 across 51 bars gives about 5.88 each, and with
 * no bars the whole width is returned, which avoids a division by zero.
 */
using Core.Container;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing.Services;

[Export(InstanceKind.Singleton, typeof(IClosingDealChartBarWidthCalculator))]
public sealed class ClosingDealChartBarWidthCalculator : IClosingDealChartBarWidthCalculator
{
    public float Calculate(float chartWidth, int trendBarsCount) => trendBarsCount > 0 ? chartWidth / trendBarsCount : chartWidth;
}
