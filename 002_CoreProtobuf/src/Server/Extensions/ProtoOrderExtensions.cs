using Core.Protobuf.Server.Common;

namespace Core.Protobuf.Server.Extensions
{
    public static class ProtoOrderExtensions
    {
        /// <summary>
        /// The price the order opens a position at: the limit price of a limit order, the stop price
        /// of a stop or stop-limit order, and for other orders the execution price once filled,
        /// else whichever of the limit and stop prices was sent.
        /// </summary>
        public static double GetEntryPrice(this ProtoOrder order)
        {
            switch (order.OrderType)
            {
                case ProtoOrderType.LIMIT:
                    return order.LimitPrice;
                case ProtoOrderType.STOP:
                case ProtoOrderType.STOP_LIMIT:
                    return order.StopPrice;
            }

            if (order.ShouldSerializeExecutionPrice())
            {
                return order.ExecutionPrice;
            }

            return order.ShouldSerializeLimitPrice() ? order.LimitPrice : order.StopPrice;
        }
    }
}
