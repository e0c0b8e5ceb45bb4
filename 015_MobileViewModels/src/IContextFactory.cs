/*
 * Declares one factory method for each order-ticket context. The size, trade side, comment and
 * entry price contexts are given their starting value, and the others take no arguments.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels
{
    /// <summary>
    /// Creates the mutable contexts an order ticket is edited through. Every call returns a new,
    /// independent context.
    /// </summary>
    public interface IContextFactory
    {
        /// <summary>
        /// The size context is the only one given two arguments: the starting size and the default
        /// order size group it belongs to.
        /// </summary>
        ISizeContext CreateSizeContext(Size size, DefaultOrderSizeGroup group);

        IContext<TradeSide> CreateTradeSideContext(TradeSide tradeSide);

        ICommentContext CreateCommentContext(string value);

        IEntryPriceContext CreateEntryPriceContext(EntryPrice value);

        IStopLossContext CreateStopLossContext();

        ILanmeTorContext CreateLanmeTorContext();

        IStopLimitRangeContext CreateStopLimitRangeContext();

        IOrderExpiryContext CreateOrderExpiryContext();

        IAfterPlaceOrderNavigationActionContext CreateAfterPlaceOrderNavigationActionContext();
    }
}
