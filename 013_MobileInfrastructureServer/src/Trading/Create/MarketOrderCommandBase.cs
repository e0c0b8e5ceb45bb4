/*
 * Shared reply handling for market order commands that report fills through execution events.
 * Later events are matched on both the order id and the position id stored from the first reply,
 * and each one is sorted into partial fill, failure or completion.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.Infrastructure.Server.Translators;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Server.Trading.Create
{
    public abstract class MarketOrderCommandBase : MarketCommand
    {
        private readonly IProtoExecutionEventErrorExtractor _protoExecutionEventErrorExtractor;

        protected MarketOrderCommandBase(
            string methodName,
            ISymbol symbol,
            TradeSide tradeSide,
            Size size,
            RelativeStopLoss? stopLoss,
            decimal? lanmeTorProtection,
            ICommunicator communicator,
            IProtoExecutionEventErrorExtractor protoExecutionEventErrorExtractor,
            string channel)
            : base(methodName, tradeSide, symbol, size, stopLoss, lanmeTorProtection, communicator, channel)
        {
            _protoExecutionEventErrorExtractor = protoExecutionEventErrorExtractor;
        }

        protected override bool HandlesEvent(ProtoExecutionEvent executionEvent, string? cmdId)
        {
            // Both ids must match; an event without an order or a position gives null on that side
            // and is never handled.
            return executionEvent.Order?.OrderId == OrderId &&
                   executionEvent.Position?.PositionId == PositionId;
        }

        protected override void OnExecutionEventReceived(ProtoExecutionEvent executionEvent)
        {
            ProtoOrder? order = executionEvent.Order;
            ProtoExecutionType executionType = executionEvent.ExecutionType;

            // A partial fill updates the executed volume and price from the order before
            // notifying, so listeners read the latest values; the event's error code is passed
            // along.
            if (executionEvent.IsOrderPartiallyFilled())
            {
                ExecutedVolume = order!.ExecutedVolume.ToMoneyFromCents();
                ExecutionPrice = new Quote(Symbol.DigitsInfo, (decimal)order.ExecutionPrice);
                InvokePartialFill(executionEvent.ErrorCode);
            }
            else if (executionType is ProtoExecutionType.orderrejected or ProtoExecutionType.orderexpired or ProtoExecutionType.orderbroken )
            {
                // The extractor turns the event into the error text reported for rejected, expired
                // or broken orders.
                string error = _protoExecutionEventErrorExtractor.Extract(executionEvent);
                InvokeTradeError(error);
            }
            else
            {
                ExecutedVolume = order!.ExecutedVolume.ToMoneyFromCents();
                ExecutionPrice = new Quote(Symbol.DigitsInfo, (decimal)order.ExecutionPrice);
                // Cancellation still records the final volume and price, but ends as neither done
                // nor error.
                if (executionType == ProtoExecutionType.ordercancelled)
                {
                    // Expected result - NOOP
                }
                else
                {
                    // Every other execution type, such as a full fill, completes the command with
                    // this event.
                    InvokeDone(executionEvent);
                }
            }
        }
    }
}
