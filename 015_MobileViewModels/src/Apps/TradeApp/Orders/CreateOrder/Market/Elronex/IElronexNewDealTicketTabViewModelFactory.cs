/*
 * Declares how the Elronex deal ticket tab is created from the page's contexts. Its navigation
 * context comes before the stop-limit range and isSignalLink, unlike the market and limit
 * factories, so positional arguments can't be copied across.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market.Elronex;

public interface IElronexNewDealTicketTabViewModelFactory
{
    IElronexNewDealTicketTabViewModel Create(IContext<TradeSide> tradeSideContext, ISymbolContext symbolContext, ISizeContext sizeContext, ICommentContext commentContext, IEntryPriceContext entryPriceContext, IOrderExpiryContext orderExpiryContext, IStopLossContext stopLossContext, ILanmeTorContext lanmeTorContext, IAfterPlaceOrderNavigationActionContext afterPlaceOrderNavigationActionContext, IStopLimitRangeContext stopLimitRangeContext, bool isSignalLink);
}
