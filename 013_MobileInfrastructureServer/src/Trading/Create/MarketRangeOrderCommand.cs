/*
 * Builds a market range order request that, besides the usual order fields, carries a base
 * slippage price rounded to the symbol's digits and a slippage converted to points. It handles its
 * own replies instead of using MarketOrderCommandBase. Later events match on position id alone,
 * and the execution handler tests its branches in order, so the first match decides between
 * rejection, partial fill, trade error, MrfError and completion.
 */
using System;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Trading;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.Infrastructure.Server.Extensions;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;

namespace Mobile.Infrastructure.Server.Trading.Create
{
    public sealed class MarketRangeOrderCommand : MarketCommand, IMarketRangeOrderCommand
    {
        private readonly AccountType _accountType;
        private readonly IAdditionalChannelProvider _additionalChannelProvider;
        private readonly decimal? _desiredVwap;
        private readonly string _label;
        private readonly IThemeProvider _tradeCommandThemeProvider;

        public MarketRangeOrderCommand(
            string channel,
            string methodName,
            TradeSide tradeSide,
            ISymbol symbol,
            Size size,
            decimal baseSlippagePrice,
            decimal slippageInPips,
            string label,
            string comment,
            RelativeStopLoss? stopLoss,
            decimal? lanmeTorProtection,
            IPosition position,
            ICommunicator communicator,
            AccountType accountType,
            decimal? desiredVwap,
            IThemeProvider tradeCommandThemeProvider,
            IAdditionalChannelProvider additionalChannelProvider)
            : base(methodName, tradeSide, symbol, size, stopLoss, lanmeTorProtection, communicator, channel)
        {
            _accountType = accountType;
            _desiredVwap = desiredVwap;
            _tradeCommandThemeProvider = tradeCommandThemeProvider;
            _additionalChannelProvider = additionalChannelProvider;
            _label = label;
            Comment = comment;
            BaseSlippagePrice = baseSlippagePrice;
            SlippageInPips = slippageInPips;
            Position = position;
        }

        /// <summary>
        /// Unlike the label, the comment is exposed publicly; it is sent only when it has
        /// characters.
        /// </summary>
        public string Comment { get; }

        public decimal BaseSlippagePrice { get; }

        public decimal SlippageInPips { get; }

        public IPosition Position { get; }

        public override OrderType OrderType => OrderType.MarketRange;

        protected override object GetOrderRequest()
        {
            // Size is always sent as volume, because there is no stake branch as in the plain
            // market order. The base slippage price is rounded to the symbol's digits before
            // narrowing to double, so with 5 digits 1.123456 becomes 1.12346. The slippage in pips
            // is converted to market range points with the same digits info and then cast to int.
            ProtoNewOrderReq request = new ProtoNewOrderReq
            {
                SymbolId = Symbol.Id,
                TradeSide = TradeSide.ToProtoTradeSide(),
                OrderType = OrderType.ToProtoOrderType(),
                Volume = Size.Volume.ToProtoMoney(),
                Channel = Channel,
                BaseSlippagePrice = (double)Math.Round(BaseSlippagePrice, Symbol.DigitsInfo.Digits),
                SlippageInPoints = (int)SlippageInPips.ToMarketRangePoints(Symbol.DigitsInfo),
                Method = UpdateRequestMethodWithAnalyticThemeService.AddTheme(MethodName, _tradeCommandThemeProvider)
            };
            if (_label.HasChars())
            {
                request.Label = _label;
            }

            if (Comment.HasChars())
            {
                request.Comment = Comment;
            }
            request.AdditionalChannel.AddRange(_additionalChannelProvider.GetAdditionalChannels());
            if (StopLoss != null)
            {
                request.RelativeStopLoss = PipsToRelative(StopLoss.Pips);
                request.StopLossTriggerMethod = StopLoss.TriggerMethod.ToProto();
                request.TrailingStopLoss = StopLoss.IsTrailing;
                request.GuaranteedStopLoss = StopLoss.IsGuaranteed;
            }

            if (LanmeTorProtection != null)
            {
                request.RelativeLanmeTor = PipsToRelative(LanmeTorProtection.Value);
            }

            // The position id is sent only for non-cash accounts that refer to a position.
            if (Position != null && _accountType != AccountType.Cash)
            {
                request.PositionId = Position.Id;
            }
            if (_desiredVwap.HasValue)
            {
                request.DesiredVWAP = (double)_desiredVwap;
            }

            return request;
        }

        protected override bool HandlesEvent(ProtoExecutionEvent executionEvent, string? cmdId)
        {
            // Only the position id is compared, so events for any order on that position are
            // handled here.
            return executionEvent.Position?.PositionId == PositionId;
        }

        protected override void OnExecutionEventReceived(ProtoExecutionEvent executionEvent)
        {
            ProtoExecutionType executionType = executionEvent.ExecutionType;
            ProtoOrder? order = executionEvent.Order;

            //Otp client may be messed up in order, so this check was added 
            if (executionType == ProtoExecutionType.orderrejected && executionEvent.Deal != null && !executionEvent.ShouldSerializeErrorCode() && executionEvent.Deal.ShouldSerializeRejectReason())
            {
                // Handles rejections that carry a deal with a reject reason set while the event
                // itself has no error code set; the deal's reason is reported instead of the
                // event's.
                InvokeRejected(executionEvent.Deal.RejectReason);
            }
            else if (executionType is ProtoExecutionType.orderrejected or ProtoExecutionType.orderbroken or ProtoExecutionType.orderexpired 
                     && order != null && order.ExecutedVolume == 0 && executionEvent.ErrorCode.TranslateToDomain() != Mobile.Domain.Trading.ErrorCode.PositionLockedByBroker
                     && executionEvent.ErrorCode.TranslateToDomain() != Mobile.Domain.Trading.ErrorCode.PositionLockedByProvider)
            {
                // Rejected, broken or expired orders that have an order and nothing executed are
                // reported as rejected with the event's code. The exception is an error code that
                // translates to a position locked by broker or provider; those cases fall through
                // to the branches below.
                InvokeRejected(executionEvent.ErrorCode);
            }
            else if (executionEvent.IsOrderPartiallyFilled())
            {
                // Partial fills update volume and price only when the order is present, but the
                // partial fill is reported either way.
                if (order != null)
                {
                    ExecutedVolume = order.ExecutedVolume.ToMoneyFromCents();
                    ExecutionPrice = new Quote(Symbol.DigitsInfo, (decimal)order.ExecutionPrice);
                }
                
                InvokePartialFill(executionEvent.ErrorCode);
            }
            else if (executionType is ProtoExecutionType.orderexpired or ProtoExecutionType.ordercancelrejected)
            {
                // Expired events get here only when the earlier rejection branch skipped them, for
                // example because the order is missing, something was already executed or the
                // position was locked.
                InvokeTradeError(executionEvent.ErrorCode);
            }
            else if (executionType is ProtoExecutionType.orderbroken or ProtoExecutionType.orderrejected)
            {
                // Broken or rejected events that were not treated as plain rejections end as an
                // MrfError with the event's code.
                InvokeError(TradeCommandOrderErrorType.MrfError, executionEvent.ErrorCode);
            }
            else
            {
                // All remaining types, including cancellation, complete the command, whereas
                // MarketOrderCommandBase finishes nothing on cancellation.
                if (order != null)
                {
                    ExecutionPrice = new Quote(Symbol.DigitsInfo, (decimal)order.ExecutionPrice);
                    ExecutedVolume = order.ExecutedVolume.ToMoneyFromCents();
                }

                InvokeDone(executionEvent);
            }
        }
    }
}
