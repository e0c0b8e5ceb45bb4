/*
 * Amends the stop loss and LanmeTor of an open position. The constructor compares the new values
 * with the position and records which of them changed. GetOrderRequest sends only the values that
 * are present. OnMatchedByCmdIdResponse finishes the command on the first matched reply, as either
 * done or an error.
 */
using System;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Modify;
using Mobile.Domain.Trading.Positions;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.Infrastructure.Server.Trading.Delete;

namespace Mobile.Infrastructure.Server.Trading.Modify
{
    public sealed class ModifyPositionCommand : TradeCommandBase, IModifyPositionCommand
    {
        private readonly string _channel;
        private readonly IPosition _position;

        public ModifyPositionCommand(string channel, IPosition position, AbsoluteStopLoss absoluteStopLoss, decimal? newLanmeTorProtection, ICommunicator communicator)
            : base(position.Symbol, communicator)
        {
            _channel = channel;
            _position = position;
            AbsoluteStopLoss = absoluteStopLoss;
            LanmeTorProtection = newLanmeTorProtection;

            // A null AbsoluteStopLoss compares its price as null, so it counts as changed whenever
            // the position has a stop loss.
            IsStopLossChanged = !(_position.StopLoss == AbsoluteStopLoss?.Price);
            IsLanmeTorChanged = !(_position.LanmeTor == LanmeTorProtection);
            // A missing stop loss counts as not trailing. A trailing position given a null stop
            // loss therefore reports a trailing change.
            IsTrailingStopLossChanged = _position.IsStopLossTrailing != (AbsoluteStopLoss?.IsTrailing ?? false);
        }

        public string MethodName
        {
            get { return "ModifyPosition"; }
        }

        public AbsoluteStopLoss AbsoluteStopLoss { get; }

        public decimal? LanmeTorProtection { get; }

        public bool IsTrailingStopLossChanged { get; }
        public bool IsStopLossChanged { get; }
        public bool IsLanmeTorChanged { get; }

        public long PositionId
        {
            get { return _position.Id; }
        }

        protected override object GetOrderRequest()
        {
            var protoOrder = new ProtoAmendPositionStopLossLanmeTorReq
            {
                PositionId = _position.Id,
                Channel = _channel
            };
            // The trigger method, the guaranteed flag and the trailing flag are sent only together
            // with an absolute stop loss price.
            if (AbsoluteStopLoss != null)
            {
                protoOrder.StopLoss = (double)Math.Round(AbsoluteStopLoss.Price, Symbol.DigitsInfo.Digits);
                protoOrder.StopLossTriggerMethod = AbsoluteStopLoss.TriggerMethod.ToProto();
                protoOrder.GuaranteedStopLoss = AbsoluteStopLoss.IsGuaranteed;
                protoOrder.TrailingStopLoss = AbsoluteStopLoss.IsTrailing;
            }
            if (LanmeTorProtection.HasValue)
            {
                // Rounded to the symbol's digits before conversion. With 2 digits, 105.456 becomes
                // 105.46.
                protoOrder.LanmeTor = (double)Math.Round(LanmeTorProtection.Value, Symbol.DigitsInfo.Digits);
            }
            return protoOrder;
        }

        protected override void OnMatchedByCmdIdResponse(object response)
        {
            var protoExecutionEvent = response as ProtoExecutionEvent;
            if (protoExecutionEvent != null)
            {
                // OrderAmend, OrderAccept and OrderCancel all count as success. Any other
                // execution type is reported with the event's own error code.
                if (protoExecutionEvent.ExecutionType == ProtoExecutionType.OrderAmend ||
                    protoExecutionEvent.ExecutionType == ProtoExecutionType.OrderAccept ||
                    protoExecutionEvent.ExecutionType == ProtoExecutionType.OrderCancel)
                {
                    InvokeDone(protoExecutionEvent);
                }
                else
                {
                    InvokeTradeError(protoExecutionEvent.ErrorCode);
                }
            }
            else
            {
                // A reply that is neither an execution event nor an order error still ends in a
                // communication error, but with no extra information and no code.
                ErrorCode? errorCode = null;
                string additionalErrorInfo = null;
                var protoOrderError = response as ProtoOrderErrorEvent;
                if (protoOrderError != null)
                {
                    // The raw server code is kept as extra information next to its translation
                    // into the domain ErrorCode.
                    additionalErrorInfo =protoOrderError.ErrorCode;
                    errorCode = protoOrderError.ErrorCode?.TranslateToDomain();
                }
                InvokeError(TradeCommandOrderErrorType.TradingApiCommunicationError, additionalErrorInfo, errorCode);
            }
        }
    }
}
