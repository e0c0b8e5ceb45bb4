/*
 * An immutable chart marker with value equality: the time, price and trade side of one point.
 */
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;

public sealed record ClosingDealChartPointViewModel(DateTime Time, double Price, TradeSide TradeSide) : IClosingDealChartPointViewModel;
