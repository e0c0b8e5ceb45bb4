namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing.Services;

public interface IClosingDealChartBarWidthCalculator
{
    /// <summary>
    /// The width of one bar's slot when the given number of bars fills the chart's width.
    /// </summary>
    float Calculate(float chartWidth, int trendBarsCount);
}
