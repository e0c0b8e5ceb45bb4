/*
 * Derives the domain order type from a protobuf order, where the order of the switch arms decides
 * the result.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Trade;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.Extensions;

public static class ProtoOrderExtensions
{
    /// <summary>
    /// The stop-out flag wins, but only when ShouldSerializeIsStopOut reports it. A MARKET order
    /// with FILL_OR_KILL becomes FillOrKill, while MARKET with any other time in force becomes
    /// Market. Unmatched order types go to UnknownEnumHelper with Market as the fallback.
    /// </summary>
    public static OrderType ToOrderType(this ProtoOrder protoOrder) =>
        protoOrder switch
        {
            _ when protoOrder.ShouldSerializeIsStopOut() && protoOrder.IsStopOut => OrderType.StopOut,
            _ when protoOrder is { TimeInForce: ProtoTimeInForce.FILL_OR_KILL, OrderType: ProtoOrderType.MARKET } =>
                OrderType.FillOrKill,
            _ when protoOrder.OrderType == ProtoOrderType.MARKET => OrderType.Market,
            _ when protoOrder.OrderType == ProtoOrderType.STOP => OrderType.Stop,
            _ when protoOrder.OrderType == ProtoOrderType.LIMIT => OrderType.Limit,
            _ when protoOrder.OrderType == ProtoOrderType.STOP_LOSS_TAKE_PROFIT => OrderType.StopLossLanmeTor,
            _ when protoOrder.OrderType == ProtoOrderType.STOP_LIMIT => OrderType.StopLimit,
            _ when protoOrder.OrderType == ProtoOrderType.MARKET_RANGE => OrderType.MarketRange,
            _ => UnknownEnumHelper.HandleUnknownEnumValue(protoOrder.OrderType, OrderType.Market, nameof(ProtoOrderExtensions))
        };
}
