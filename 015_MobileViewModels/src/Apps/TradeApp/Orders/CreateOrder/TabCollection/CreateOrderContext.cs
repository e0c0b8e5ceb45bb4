/*
 * Groups the contexts for an order being created, from trade side and symbol to stop loss and
 * post-placement navigation, into one record so they travel together.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.TabCollection;

/// <summary>
/// Being a positional record, two instances are equal only when every context and IsSignalLink are
/// equal.
/// </summary>
public sealed record CreateOrderContext(
    IContext<TradeSide> TradeSideContext,
    ISymbolContext SymbolContext,
    ISizeContext SizeContext,
    ICommentContext CommentContext,
    IEntryPriceContext EntryPriceContext,
    IOrderExpiryContext OrderExpiryContext,
    IStopLossContext StopLossContext,
    ILanmeTorContext LanmeTorContext,
    IStopLimitRangeContext StopLimitRangeContext,
    bool IsSignalLink,
    IAfterPlaceOrderNavigationActionContext AfterPlaceOrderNavigationActionContext);
