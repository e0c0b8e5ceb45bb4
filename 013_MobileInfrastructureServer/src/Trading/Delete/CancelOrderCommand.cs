/*
 * Cancels one pending order by id. It sends a ProtoCancelOrderReq through the shared pending-order
 * command base and names OrderCancel as the execution type it waits for.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Delete;

namespace Mobile.Infrastructure.Server.Trading.Delete
{
    public sealed class CancelOrderCommand : Create.PendingOrderCommandBase, ICancelOrderCommand
    {
        public CancelOrderCommand(long orderId, ISymbol symbol, ICommunicator communicator)
            : base(symbol, communicator)
        {
            OrderId = orderId;
        }
        /// <summary>
        /// Only an OrderCancel execution is named here as the completing type, so an amend or fill
        /// event is not reported through this value.
        /// </summary>
        protected override ProtoExecutionType ExpectedExecutionTypeForInvokeDone
        {
            get { return ProtoExecutionType.OrderCancel; }
        }

        public long OrderId { get; }

        /// <summary>
        /// Only the order id goes into the request, so the symbol given to the base is not part of
        /// what is sent.
        /// </summary>
        protected override object GetOrderRequest()
        {
            return new ProtoCancelOrderReq
            {
                OrderId = OrderId
            };
        }
    }
}
