/*
 * Declares how a stop-limit order tab is built from the ticket's shared contexts, including the
 * range context that sets the limit part.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending.StopLimit
{
    public interface INewStopLimitPendingOrderTabViewModelFactory
    {
        /// <summary>
        /// The range context comes right after the entry price here, an earlier position than in
        /// the stop tab factory.
        /// </summary>
        INewStopLimitPendingOrderTabViewModel Create(IContext<TradeSide> tradeSideContext, ISymbolContext symbolContext, ISizeContext sizeContext, ICommentContext commentContext, IEntryPriceContext entryPriceContext, IStopLimitRangeContext stopLimitRangeContext, IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext, IOrderExpiryContext orderExpiryContext, bool isSignalLink, IAfterPlaceOrderNavigationActionContext afterPlaceOrderNavigationActionContext);
    }
}
