/*
 * Maps a server execution type to an order update type: OrderExec becomes ProtectionUpdate, and
 * every other value becomes Unknown.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Infrastructure.Server.Repositories
{
    public static class ProtoExecutionTypeExtensions
    {
        public static OrderUpdateType ToOrderUpdateType(this ProtoExecutionType executionType)
        {
            return executionType == ProtoExecutionType.OrderExec ? OrderUpdateType.ProtectionUpdate : OrderUpdateType.Unknown;
        }
    }
}
