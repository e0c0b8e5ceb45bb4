/*
 * Declares the contract for a pending order shown on the chart, which exposes only the long-tap
 * handler.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.PendingOrders.EntryPrice;
using Mobile.ViewModels.Chart.Trades.PendingOrders.Protection;
using Mobile.ViewModels.Services.Navigation;
namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public interface IChartPendingOrderViewModel
{
    void HandleLongTap();
}
