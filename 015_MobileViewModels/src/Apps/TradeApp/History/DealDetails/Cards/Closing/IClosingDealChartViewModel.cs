using Mobile.AlgoModel.DataManager;
using Mobile.Domain.TrendBars;
using Mobile.Domain.User;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context.ViewPort;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;

/// <summary>
/// The small chart of a closed deal: the trend bars around the deal with its opening and closing
/// points, and what the chart view needs to lay them out.
/// </summary>
public interface IClosingDealChartViewModel
{
    string TimeFrameDisplayName { get; }

    TimeFrame TimeFrame { get; }

    /// <summary>
    /// Colours the price line: profit and loss use different colours.
    /// </summary>
    bool DealHasProfit { get; }

    /// <summary>
    /// Nothing is drawn until the trend bars are loaded.
    /// </summary>
    bool IsDataLoaded { get; }

    int TrendBarsCount { get; }

    MinMax? MinMax { get; }

    IViewPort ViewPort { get; }

    IDateTimeTransformationCalculator DateTimeTransformationCalculator { get; }

    IUIThreadDataManager UIThreadDataManager { get; }

    IUserTimeOffsetService UserTimeOffsetService { get; }

    List<IClosingDealChartPointViewModel> Points { get; }
}
