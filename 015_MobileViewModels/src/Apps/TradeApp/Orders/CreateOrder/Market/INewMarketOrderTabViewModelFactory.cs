/*
 * Declares how the market order tab is created. It takes the same contexts as the limit and
 * Elronex factories, but in its own order, with the order expiry before the stop loss, so
 * arguments must be matched by name.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;

public interface INewMarketOrderTabViewModelFactory
{
    INewMarketOrderTabViewModel Create(IContext<TradeSide> tradeSideContext, ISymbolContext symbolContext, ISizeContext sizeContext, ICommentContext commentContext, IEntryPriceContext entryPriceContext, IOrderExpiryContext orderExpiryContext, IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext, IStopLimitRangeContext stopLimitRangeContext, bool isSignalLink, IAfterPlaceOrderNavigationActionContext afterPlaceOrderNavigationActionContext);
}
