/*
 * Turns a pending order's separate order type and trade side into one combined
 * PendingOrderTypeWithTradeSide value. Only limit, stop and stop-limit orders get a specific
 * value.
 */
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Chart.Trades.PendingOrders;

namespace Mobile.ViewModels.Extensions;

public static class PendingOrderTypeWithTradeSideExtensions
{
    /// <summary>
    /// Combines the order's type and side. An order that is not limit, stop or stop-limit gives
    /// Unknown.
    /// </summary>
    public static PendingOrderTypeWithTradeSide ExtractPendingOrderTypeWithTradeSide(this IOrder order)
    {
        // Any side other than Buy counts as sell, so a Limit order whose side is not Buy gives
        // SellLimit.
        var isBuy = order.TradeSide == TradeSide.Buy;
        return order.OrderType switch
        {
            OrderType.Limit => isBuy ? PendingOrderTypeWithTradeSide.BuyLimit : PendingOrderTypeWithTradeSide.SellLimit,
            OrderType.Stop => isBuy ? PendingOrderTypeWithTradeSide.BuyStop : PendingOrderTypeWithTradeSide.SellStop,
            OrderType.StopLimit => isBuy ? PendingOrderTypeWithTradeSide.BuyStopLimit : PendingOrderTypeWithTradeSide.SellStopLimit,
            _ => PendingOrderTypeWithTradeSide.Unknown
        };
    }
}
