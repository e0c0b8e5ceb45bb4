/*
 * Closes all or part of an open position. GetOrderRequest turns the stored arguments into a
 * ProtoClosePositionReq. OnMatchedByCmdIdResponse then records the server's order id from the
 * first matched reply and raises OrderAccepted. Later execution events pass through HandlesEvent,
 * which matches on both that position id and that order id, and then through
 * OnExecutionEventReceived. That method sets ClosePrice and ExecutedVolume on a partial or full
 * fill and turns cancel, expire, reject and close events into errors.
 */
using System;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Positions;
using Core.Protobuf.Common.Extensions;
using Mobile.Domain.Instrumentation;

namespace Mobile.Infrastructure.Server.Trading.Delete
{
    public class ClosePositionCommand : TradeCommandBase, IClosePositionCommand
    {
        /// <summary>
        /// Its channels are read each time a request is built, not when the command is constructed.
        /// </summary>
        private readonly IAdditionalChannelProvider _additionalChannelProvider;
        private readonly bool? _checkTolerance;
        private readonly long? _closeWithPositionId;
        /// <summary>
        /// Null means no DesiredVWAP field is written to the request.
        /// </summary>
        private readonly decimal? _desiredVwap;
        private readonly IThemeProvider _tradeCommandThemeProvider;

        public ClosePositionCommand(string channel, ISymbol symbol, IPosition position, Size size, bool partial, decimal? desiredVwap, ICommunicator communicator,
            string methodName, IThemeProvider tradeCommandThemeProvider, bool? checkTolerance, long? closeWithPositionId, IAdditionalChannelProvider additionalChannelProvider)
            : base(symbol, communicator)
        {
            Position = position;
            Channel = channel;
            SubmittedSize = size;
            _desiredVwap = desiredVwap;
            IsPartial = partial;
            MethodName = methodName;
            _tradeCommandThemeProvider = tradeCommandThemeProvider;
            _checkTolerance = checkTolerance;
            _closeWithPositionId = closeWithPositionId;
            _additionalChannelProvider = additionalChannelProvider;
        }

        public Size SubmittedSize { get; }
        public string Channel { get; }
        public string MethodName { get; }

        public event OrderAcceptedEventHandler<IClosePositionCommand> OrderAccepted;

        /// <summary>
        /// Stays at the default 0 until OnMatchedByCmdIdResponse assigns it, and HandlesEvent
        /// compares against this value.
        /// </summary>
        public long OrderId { get; private set; }

        public decimal ExecutedVolume { get; private set; }

        public bool IsPartial { get; }

        public Quote ClosePrice { get; private set; }
        public IPosition Position { get; }

        private void RaiseOrderAccepted(IClosePositionCommand marketCommand)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a subscriber detaches between them.
            var handler = OrderAccepted;
            if (handler != null)
                handler(marketCommand);
        }

        protected override object GetOrderRequest()
        {
            var protoOrder = new ProtoClosePositionReq
            {
                PositionId = Position.Id,
                Channel = Channel
            };
            protoOrder.AdditionalChannel.AddRange(_additionalChannelProvider.GetAdditionalChannels());
            // The method name is sent with the current theme added by
            // UpdateRequestMethodWithAnalyticThemeService, not as the plain MethodName.
            protoOrder.Method = UpdateRequestMethodWithAnalyticThemeService.AddTheme(MethodName, _tradeCommandThemeProvider);
            // Exactly one size field is sent. A Stake-kind size fills Stake, and every other kind
            // fills Volume.
            if (SubmittedSize.Kind == DomainSizeKind.Stake)
                protoOrder.Stake = SubmittedSize.Stake.ToProtoMoney();
            else
                protoOrder.Volume = SubmittedSize.Volume.ToProtoMoney();
            // The nullable options are written only when supplied, so the server's defaults apply
            // to any that are left null.
            if (_desiredVwap != null)
                protoOrder.DesiredVWAP = (double)_desiredVwap.Value;
            if (_checkTolerance != null)
                protoOrder.CheckTolerance = _checkTolerance.Value;
            if (_closeWithPositionId != null)
                protoOrder.CloseWithPID = _closeWithPositionId.Value;
            return protoOrder;
        }

        protected override bool HandlesEvent(ProtoExecutionEvent executionEvent, string cmdId)
        {
            var protoPosition = executionEvent.Position;

            // Both the position and the order must match. An event for this position but for
            // another order, or one with no order, is ignored.
            if (protoPosition is null || protoPosition.PositionId != Position.Id)
                return false;

            var protoOrder = executionEvent.Order;

            return protoOrder is not null && protoOrder.OrderId == OrderId;

        }

        protected override void OnExecutionEventReceived(ProtoExecutionEvent executionEvent)
        {
            var protoOrder = executionEvent.Order;
            // The partial-fill check runs before the execution-type checks, so a partially filled
            // event never reaches the error or done branches.
            if (executionEvent.IsOrderPartiallyFilled())
            {
                ClosePrice = new Quote(Symbol.DigitsInfo, (decimal)protoOrder.ExecutionPrice);
                ExecutedVolume = protoOrder.ExecutedVolume.ToMoneyFromCents();
                InvokePartialFill(executionEvent.ErrorCode);
            }
            else
            if (executionEvent.ExecutionType == ProtoExecutionType.OrderCancel ||
                executionEvent.ExecutionType == ProtoExecutionType.OrderExpire ||
                executionEvent.ExecutionType == ProtoExecutionType.OrderReject ||
                executionEvent.ExecutionType == ProtoExecutionType.PositionClose)
            {
                // With no server error code, the error is reported as Rejected and carries the
                // execution type's name as extra information.
                if (string.IsNullOrWhiteSpace(executionEvent.ErrorCode))
                    InvokeError(TradeCommandOrderErrorType.Rejected, executionEvent.ExecutionType.ToString());
                else
                    InvokeTradeError(executionEvent.ErrorCode);
            }
            else
            if (executionEvent.ExecutionType == ProtoExecutionType.OrderFilled)
            {
                ClosePrice = new Quote(Symbol.DigitsInfo, (decimal)protoOrder.ExecutionPrice);
                ExecutedVolume = protoOrder.ExecutedVolume.ToMoneyFromCents();
                InvokeDone(executionEvent);
            }
        }

        protected override void OnMatchedByCmdIdResponse(object response)
        {
            // An order-error reply still carries an order id. It is stored before the error is
            // raised.
            var protoOrderError = response as ProtoOrderErrorEvent;
            if (protoOrderError != null)
            {
                OrderId = protoOrderError.OrderId;
                InvokeTradeError(protoOrderError.ErrorCode);
            }
            else
            {
                // Any reply that is not an order error is cast straight to ProtoExecutionEvent, so
                // a reply of another type makes this cast throw InvalidCastException.
                var protoExecutionEvent = (ProtoExecutionEvent)response;
                var protoOrder = protoExecutionEvent.Order;
                OrderId = protoOrder.OrderId;
                // A non-empty error code takes priority over the execution type. OrderAccepted is
                // raised only for an error-free OrderAccept, and other types do nothing here.
                if (!String.IsNullOrEmpty(protoExecutionEvent.ErrorCode))
                {
                    InvokeTradeError(protoExecutionEvent.ErrorCode);
                }
                else
                if (protoExecutionEvent.ExecutionType == ProtoExecutionType.OrderAccept)
                    RaiseOrderAccepted(this);
            }
        }
    }
}
