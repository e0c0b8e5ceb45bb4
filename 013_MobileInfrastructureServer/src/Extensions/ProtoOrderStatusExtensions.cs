/*
 * Maps a protobuf order status to the domain order status.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Trade;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Infrastructure.Server.Extensions;

public static class ProtoOrderStatusExtensions
{
    /// <summary>
    /// NEW becomes Confirmed, and CALCULATED and NONE both become Unconfirmed. Any status without
    /// an arm goes to UnknownEnumHelper with Expired as the fallback.
    /// </summary>
    public static OrderStatus ToDomain(this ProtoOrderStatus orderStatus) =>
        orderStatus switch
        {
            ProtoOrderStatus.NEW => OrderStatus.Confirmed,
            ProtoOrderStatus.PARTIALLY_FILLED => OrderStatus.NotCompleted,
            ProtoOrderStatus.FILLED => OrderStatus.Completed,
            ProtoOrderStatus.EXPIRED => OrderStatus.Expired,
            ProtoOrderStatus.CANCELED => OrderStatus.Canceled,
            ProtoOrderStatus.CALCULATED or ProtoOrderStatus.NONE => OrderStatus.Unconfirmed,
            _ => UnknownEnumHelper.HandleUnknownEnumValue(orderStatus, OrderStatus.Expired, nameof(ProtoOrderStatusExtensions))
        };
}
