/*
 * Builds each create order tab from one CreateOrderContext: a market tab, a deal ticket tab, and
 * the limit, stop and stop-limit pending tabs. The tab kind is chosen by which method is called,
 * not by the context.
 */
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market.Elronex;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Limit;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Stop;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.StopLimit;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.TabCollection;

public interface ICreateOrderTabFactory
{
    INewMarketOrderTabViewModel CreateMarketTab(CreateOrderContext createOrderContext);
    IElronexNewDealTicketTabViewModel CreateElronexDealTicketTab(CreateOrderContext createOrderContext);
    INewLimitPendingOrderTabViewModel CreateLimitTab(CreateOrderContext createOrderContext);
    INewStopPendingOrderTabViewModel CreateStopTab(CreateOrderContext createOrderContext);
    INewStopLimitPendingOrderTabViewModel CreateStopLimitTab(CreateOrderContext createOrderContext);
}
