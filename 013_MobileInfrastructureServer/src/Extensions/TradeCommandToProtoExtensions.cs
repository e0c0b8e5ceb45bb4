/*
 * Converts the domain order type and trade side into their protobuf values.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.Extensions;

public static class TradeCommandToProtoExtensions
{
    /// <summary>
    /// FillOrKill and Market both become MARKET, so the order type alone loses the difference, and
    /// this method sets no time in force. StopOut has no arm and, like any other unlisted value,
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public static ProtoOrderType ToProtoOrderType(this OrderType orderType) => orderType switch
    {
        OrderType.Market => ProtoOrderType.MARKET,
        OrderType.Stop => ProtoOrderType.STOP,
        OrderType.Limit => ProtoOrderType.LIMIT,
        OrderType.StopLossLanmeTor => ProtoOrderType.STOP_LOSS_TAKE_PROFIT,
        OrderType.MarketRange => ProtoOrderType.MARKET_RANGE,
        OrderType.FillOrKill => ProtoOrderType.MARKET,
        OrderType.StopLimit => ProtoOrderType.STOP_LIMIT,
        _ => throw new ArgumentOutOfRangeException(nameof(orderType))
    };

    /// <summary>
    /// Unlisted sides go to UnknownEnumHelper with BUY as the fallback.
    /// </summary>
    public static ProtoTradeSide ToProtoTradeSide(this TradeSide tradeSide) =>
        tradeSide switch
        {
            TradeSide.Buy => ProtoTradeSide.BUY,
            TradeSide.Sell => ProtoTradeSide.SELL,
            _ => UnknownEnumHelper.HandleUnknownEnumValue(tradeSide, ProtoTradeSide.BUY, nameof(TradeCommandToProtoExtensions))
        };
}
