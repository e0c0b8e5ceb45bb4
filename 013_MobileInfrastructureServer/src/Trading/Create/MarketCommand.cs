/*
 * Base for market-style order creation commands: it keeps the order parameters and interprets the
 * first server reply matched to the command. An error reply, or an execution event with an error
 * code, ends in a trade error. Otherwise the reply's order and position ids are stored, and
 * subclasses use them in HandlesEvent to recognise later execution events. Accepted orders raise
 * OrderAccepted, and filled orders go to the subclass's OnExecutionEventReceived.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Orders;
using Mobile.Infrastructure.Server.Translators;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Trading.Create
{
    public abstract class MarketCommand : TradeCommandBase, IMarketCommand
    {
        protected MarketCommand(string methodName, TradeSide tradeSide, ISymbol symbol, Size size, RelativeStopLoss stopLoss, decimal? lanmeTorProtection, ICommunicator communicator, string channel)
            : base(symbol, communicator)
        {
            MethodName = methodName;
            LanmeTorProtection = lanmeTorProtection;
            Channel = channel;
            TradeSide = tradeSide;
            Size = size;
            StopLoss = stopLoss;
        }

        public decimal? LanmeTorProtection { get; }

        public Quote ExecutionPrice { get; protected set; }

        public decimal ExecutedVolume { get; protected set; }

        public long OrderId { get; set; }

        public string Channel { get; }

        public long PositionId { get; private set; }

        public TradeSide TradeSide { get; }

        public string MethodName { get; }

        public bool HasStopLoss => StopLoss != null;

        public bool HasLanmeTor => LanmeTorProtection != null;

        /// <summary>
        /// Raised with this command when the first matched reply reports orderaccepted and carries
        /// no error code.
        /// </summary>
        public event OrderAcceptedEventHandler<ICreateOrderCommand>? OrderAccepted;

        public abstract OrderType OrderType { get; }

        public Size Size { get; }

        public RelativeStopLoss? StopLoss { get; }

        public string? ExecutionTypeFromDoneEvent { get; private set; }

        /// <summary>
        /// Sealed, so every market command records the execution type of the event that completed
        /// it, as the enum name in text form.
        /// </summary>
        protected sealed override void OnDone(ProtoExecutionEvent executionEvent)
        {
            ExecutionTypeFromDoneEvent = executionEvent.ExecutionType.ToString();
        }

        protected override void OnProtoOrderErrorEventReceivedInternal(ProtoOrderErrorEvent orderErrorEvent, string? cmdId)
        {
            // Error events for other commands on the same connection are ignored; only a message
            // id that matches the sent request reaches the base handling and raises a trade error.
            if (SentRequest?.ClientMessageId == cmdId)
            {
                base.OnProtoOrderErrorEventReceivedInternal(orderErrorEvent, cmdId);
                InvokeTradeError(orderErrorEvent.ErrorCode);
            }
        }

        protected override void OnMatchedByCmdIdResponse(object response)
        {
            if (response is ProtoOrderErrorEvent orderErrorEvent)
            {
                // The order id is stored even on failure, so OrderId reflects the rejected order.
                OrderId = orderErrorEvent.OrderId;
                InvokeTradeError(orderErrorEvent.ErrorCode);
            }
            else
            {
                // Any reply that is not an error event is treated as an execution event; a reply
                // of another type fails this cast.
                ProtoExecutionEvent executionEvent = (ProtoExecutionEvent)response;
                string? tradeError = executionEvent.ErrorCode;
                if (!string.IsNullOrEmpty(tradeError))
                {
                    InvokeTradeError(tradeError);
                }
                else
                {
                    // These ids must be set before dispatching, because the subclasses'
                    // HandlesEvent compares later events against them.
                    PositionId = executionEvent.Position.PositionId;
                    OrderId = executionEvent.Order!.OrderId;
                    // Execution types other than accepted and filled are ignored here.
                    switch (executionEvent.ExecutionType)
                    {
                        case ProtoExecutionType.orderaccepted:
                            OrderAccepted?.Invoke(this);
                            break;
                        case ProtoExecutionType.orderfilled:
                            OnExecutionEventReceived(executionEvent);
                            break;
                    }
                }
            }
        }

        protected long PipsToRelative(decimal value)
        {
            return RelativePipsExtensions.DomainPipsToRelativePips(value, Symbol.DigitsInfo);
        }
    }
}
