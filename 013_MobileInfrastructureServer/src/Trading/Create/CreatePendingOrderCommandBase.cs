/*
 * Builds the new-order request shared by the pending order commands and handles the server's
 * acceptance. GetOrderRequest fills symbol, side, size, price, time in force and protection from
 * the constructor's read-only values, then lets a subclass add its own fields last. When the
 * completing execution event arrives, PrepareToDoneInvoke copies the accepted order's id, executed
 * volume and execution price into the command and raises OrderAccepted.
 */
using System;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Connection;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Create;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Traders;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Trading.Create
{
    /// <summary>
    /// Places a limit, stop or stop-limit order: one new-order request with the entry price (limit
    /// price for limit orders, stop price otherwise), an expiry when given (good till date, else
    /// good till cancel) and the protection. The command is done when the server accepts the order.
    /// </summary>
    public abstract class CreatePendingOrderCommandBase : PendingOrderCommandBase, ICreatePendingOrderCommand
    {
        /// <summary>
        /// Asked again each time a request is built, so the channels follow the configuration at
        /// send time.
        /// </summary>
        private readonly IAdditionalChannelProvider _additionalChannelProvider;
        /// <summary>
        /// Kept private; it is sent only as the request's label and is not exposed like Comment.
        /// </summary>
        private readonly string _label;
        private readonly IThemeProvider _tradeCommandThemeProvider;

        protected CreatePendingOrderCommandBase(OrderType orderType, string channel, string methodName, TradeSide tradeSide, ISymbol symbol, Size size,
            decimal price, DateTime? expirationDate, string label, string comment, ICommunicator communicator, IThemeProvider tradeCommandThemeProvider,
            OrderTriggerMethod? stopTriggerMethod, IStopLoss stopLoss, LanmeTorProtection? lanmeTorProtection, IAdditionalChannelProvider additionalChannelProvider)
            : base(symbol, communicator)
        {
            OrderType = orderType;
            Channel = channel;
            MethodName = methodName;
            TradeSide = tradeSide;
            Size = size;
            Price = price;
            ExpirationDate = expirationDate;
            _label = label;
            Comment = comment;
            _tradeCommandThemeProvider = tradeCommandThemeProvider;
            StopTriggerMethod = stopTriggerMethod;
            StopLoss = stopLoss;
            LanmeTorProtection = lanmeTorProtection;
            _additionalChannelProvider = additionalChannelProvider;
        }

        /// <summary>
        /// Raised from PrepareToDoneInvoke after the accepted order's values are copied in.
        /// </summary>
        public event OrderAcceptedEventHandler<ICreateOrderCommand> OrderAccepted;

        /// <summary>
        /// Settable from outside; otherwise filled from the accepted order and left unchanged when
        /// the event carries none.
        /// </summary>
        public long OrderId { get; set; }

        public string Channel { get; }

        public Size Size { get; }

        public OrderType OrderType { get; }

        public TradeSide TradeSide { get; }

        public string MethodName { get; }

        public bool HasStopLoss => StopLoss != null;

        public bool HasLanmeTor => LanmeTorProtection != null;

        public decimal Price { get; }

        public Quote ExecutionPrice { get; private set; }

        public decimal ExecutedVolume { get; private set; }

        public DateTime? ExpirationDate { get; }

        public string Comment { get; }

        public OrderTriggerMethod? StopTriggerMethod { get; }

        public LanmeTorProtection? LanmeTorProtection { get; }

        public IStopLoss StopLoss { get; }

        protected override ProtoExecutionType ExpectedExecutionTypeForInvokeDone => ProtoExecutionType.ORDER_ACCEPTED;

        protected override object GetOrderRequest()
        {
            // The method name is sent with the theme added by
            // UpdateRequestMethodWithAnalyticThemeService.
            var request = new ProtoNewOrderReq
            {
                SymbolId = Symbol.Id,
                OrderType = OrderType.ToProtoOrderType(),
                TradeSide = TradeSide.ToProtoTradeSide(),
                Channel = Channel,
                Method = UpdateRequestMethodWithAnalyticThemeService.AddTheme(MethodName, _tradeCommandThemeProvider),
            };
            // An empty sequence adds nothing, leaving the repeated field empty.
            request.AdditionalChannel.AddRange(_additionalChannelProvider.GetAdditionalChannels());

            // Exactly one of stake or volume is sent; any size kind other than Stake goes out as
            // volume.
            if (Size.Kind == DomainSizeKind.Stake)
            {
                request.Stake = Size.Stake.ToProtoMoney();
            }
            else
            {
                request.Volume = Size.Volume.ToProtoMoney();
            }

            // Comment and label are only set when they have characters, so empty text leaves the
            // fields unset.
            if (Comment.HasChars())
            {
                request.Comment = Comment;
            }

            if (_label.HasChars())
            {
                request.Label = _label;
            }

            // Rounded to the symbol's digits with Math.Round's default to-even rule before the
            // cast to double: with 5 digits, 1.234567 becomes 1.23457 and 1.234565 becomes
            // 1.23456.
            var price = (double)Math.Round(Price, Symbol.DigitsInfo.Digits);
            // Tests the translated proto type, not the domain OrderType.
            if (request.OrderType == ProtoOrderType.Limit)
            {
                request.LimitPrice = price;
            }
            else
            {
                request.StopPrice = price;
            }

            // Left unset when no trigger method was given.
            if (StopTriggerMethod.HasValue)
            {
                request.StopTriggerMethod = StopTriggerMethod.Value.ToProto();
            }

            if (ExpirationDate.HasValue)
            {
                request.TimeInForce = ProtoTimeInForce.GOOD_TILL_DATE;
                // The expiry goes out in milliseconds from 1970 as GetTotalMillisecondsFrom1970
                // gives them, taken from the DateTime as stored.
                request.ExpirationTimestamp = ExpirationDate.Value.GetTotalMillisecondsFrom1970();
            }
            else
            {
                request.TimeInForce = ProtoTimeInForce.GOOD_TILL_CANCEL;
            }

            // Protection first and the subclass hook last, so a subclass can add to or overwrite
            // anything set above.
            AddStopLoss(request);
            AddLanmeTor(request);
            AddToOrderRequest(request);
            return request;
        }

        /// <summary>
        /// Lets a subclass add what only its order type sends (the stop-limit slippage).
        /// </summary>
        protected virtual void AddToOrderRequest(ProtoNewOrderReq request)
        {
        }

        /// <summary>
        /// Copies the order before raising OrderAccepted so handlers read OrderId, ExecutedVolume
        /// and ExecutionPrice already set.
        /// </summary>
        protected override void PrepareToDoneInvoke(ProtoExecutionEvent executionEvent)
        {
            var order = executionEvent.Order;
            if (order != null)
            {
                OrderId = order.OrderId;
                // Converted with ToMoneyFromCents; the execution price becomes a Quote at the
                // symbol's digits.
                ExecutedVolume = order.ExecutedVolume.ToMoneyFromCents();
                ExecutionPrice = new Quote(Symbol.DigitsInfo, (decimal)order.ExecutionPrice);
            }

            OrderAccepted?.Invoke(this);
        }

        private void AddStopLoss(IProtoAmendOrderRequest request)
        {
            // An absolute stop loss sends a rounded price, a relative one sends its pips converted
            // for the symbol's digits.
            switch (StopLoss)
            {
                case AbsoluteStopLoss absolute:
                    request.StopLoss = (double)Math.Round(absolute.Price, Symbol.DigitsInfo.Digits);
                    break;
                case RelativeStopLoss relative:
                    request.RelativeStopLoss = relative.Pips.DomainPipsToRelativePips(Symbol.DigitsInfo);
                    break;
                // Null or any other stop loss type returns here, before the trigger, trailing and
                // guaranteed flags, which would otherwise read StopLoss.
                default:
                    return;
            }

            request.StopLossTriggerMethod = StopLoss.TriggerMethod.ToProto();
            request.TrailingStopLoss = StopLoss.IsTrailing;
            request.GuaranteedStopLoss = StopLoss.IsGuaranteed;
        }

        /// <summary>
        /// Sends only the field matching PriceMode, and only when that field has a value; a mode
        /// whose value is missing sends nothing.
        /// </summary>
        private void AddLanmeTor(IProtoAmendOrderRequest request)
        {
            if (!LanmeTorProtection.HasValue)
            {
                return;
            }

            var protection = LanmeTorProtection.Value;
            if (protection.PriceMode == ProtectionMode.Absolute && protection.AbsoluteLanmeTor.HasValue)
            {
                // Rounded the same way as the entry and the stop loss price.
                request.LanmeTor = (double)Math.Round(protection.AbsoluteLanmeTor.Value, Symbol.DigitsInfo.Digits);
            }
            else if (protection.PriceMode == ProtectionMode.Relative && protection.RelativeLanmeTor.HasValue)
            {
                request.RelativeLanmeTor = protection.RelativeLanmeTor.Value.DomainPipsToRelativePips(Symbol.DigitsInfo);
            }
        }
    }
}
