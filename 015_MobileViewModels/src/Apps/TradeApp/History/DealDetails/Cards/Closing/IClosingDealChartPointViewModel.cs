using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;

/// <summary>
/// A deal marked on the closing-deal chart: when it was made, at what price and on which side.
/// </summary>
public interface IClosingDealChartPointViewModel
{
    DateTime Time { get; }

    double Price { get; }

    TradeSide TradeSide { get; }
}
