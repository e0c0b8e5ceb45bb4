/*
 * Declares how the limit order tab is created from the ticket's contexts. The tab's shared
 * services are not in this signature; they reach its constructor separately.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.Limit
{
    public interface INewLimitPendingOrderTabViewModelFactory
    {
        /// <summary>
        /// isSignalLink decides whether the placed order is sent with MethodNames.SignalLink or
        /// MethodNames.OrderWindow.
        /// </summary>
        INewLimitPendingOrderTabViewModel Create(IContext<TradeSide> tradeSideContext, ISymbolContext symbolContext, ISizeContext sizeContext, ICommentContext commentContext, IEntryPriceContext entryPriceContext, IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext, IOrderExpiryContext orderExpiryContext, IStopLimitRangeContext stopLimitRangeContext, bool isSignalLink, IAfterPlaceOrderNavigationActionContext afterPlaceOrderNavigationActionContext);
    }
}
