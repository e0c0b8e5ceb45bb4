/*
 * Amends an existing pending order. The constructor compares each new value with the original
 * order and stores one changed flag per field for ModifiedFields. GetOrderRequest builds a
 * ProtoAmendOrderReq from the supplied values: the price goes into the limit or stop field
 * according to the original order type, and the stop loss and LanmeTor go in as absolute prices or
 * relative pips. The completing execution type is OrderAmend.
 */
using System;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Modify;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Trade.Calculations;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.Infrastructure.Server.Trading.Create;
using Mobile.Infrastructure.Server.Trading.Protection;
using Mobile.Infrastructure.Server.Translators;
using Core.Protobuf.Common.Extensions;

namespace Mobile.Infrastructure.Server.Trading.Modify
{
    public class ModifyOrderCommand : PendingOrderCommandBase, IModifyOrderCommand
    {
        private readonly string _channel;
        private readonly bool _isEntryPriceChanged;
        private readonly bool _isExpirationDateChanged;
        private readonly bool _isStakeChanged;
        private readonly bool _isStopLossChanged;
        private readonly bool _isLanmeTorChanged;
        private readonly bool _isVolumeChanged;
        /// <summary>
        /// Supplies the order id and the order type, which this command cannot change, along with
        /// the baseline values the changed flags are compared against.
        /// </summary>
        private readonly IOrder _originalOrder;
        private readonly Size _size;
        private readonly decimal? _slippageInPips;
        private readonly OrderTriggerMethod? _stopTriggerMethod;

        public ModifyOrderCommand(string channel, IOrder originalOrder, ISymbol symbol, Size size, decimal? price, DateTime? expirationDate, ICommunicator communicator,
                                  OrderTriggerMethod? stopTriggerMethod, IStopLoss stopLoss, LanmeTorProtection? lanmeTorProtection, decimal? slippageInPips,
                                  ICompareProtectionService compareProtectionService)
            : base(symbol, communicator)
        {
            _channel = channel;
            _originalOrder = originalOrder;
            _size = size;
            LanmeTorProtection = lanmeTorProtection;
            Price = price;
            ExpirationDate = expirationDate;
            _stopTriggerMethod = stopTriggerMethod;
            StopLoss = stopLoss;
            _slippageInPips = slippageInPips;

            // Lifted equality on nullable values means a null Price counts as changed against any
            // non-null entry price.
            _isEntryPriceChanged = !(_originalOrder.EntryPrice == Price);
            _isExpirationDateChanged = _originalOrder.ExpireDate != ExpirationDate;

            // A null size leaves both the stake and volume flags false. Otherwise only the flag
            // for the size's own kind can become true.
            if (_size != null)
            {
                if (_size.Kind == DomainSizeKind.Stake)
                    _isStakeChanged = _originalOrder.SubmittedSize.Stake != _size.Stake;
                else
                    _isVolumeChanged = _originalOrder.SubmittedSize.Volume != _size.Volume;
            }

            // Deciding whether the protection changed is left to compareProtectionService, because
            // absolute and relative forms need comparing against the order.
            _isStopLossChanged = !compareProtectionService.IsStopLossEqual(StopLoss, _originalOrder);
            _isLanmeTorChanged = !compareProtectionService.IsLanmeTorEqual(LanmeTorProtection, _originalOrder);
        }

        protected override ProtoExecutionType ExpectedExecutionTypeForInvokeDone
        {
            get { return ProtoExecutionType.OrderAmend; }
        }
        public string MethodName
        {
            get { return "ModifyOrder"; }
        }

        public IStopLoss StopLoss { get; }

        public LanmeTorProtection? LanmeTorProtection { get; }
        /// <summary>
        /// A new ModifiedOrderFields is built on every read. Its argument order is stop loss,
        /// LanmeTor, entry price, expiration, volume, then stake.
        /// </summary>
        public ModifiedOrderFields ModifiedFields
        {
            get
            {
                return new ModifiedOrderFields(_isStopLossChanged,
                _isLanmeTorChanged, _isEntryPriceChanged,_isExpirationDateChanged, _isVolumeChanged, _isStakeChanged);
            }
        }

        public long OrderId
        {
            get { return _originalOrder.Id; }
        }

        public decimal? Price { get; }

        public DateTime? ExpirationDate { get; }

        private void AddProtectionToOrderRequest(IProtoAmendOrderRequest request)
        {
            // The stop loss is added before LanmeTor. Both write only when a value is present, so
            // an absent protection leaves its request fields unset.
            AddStopLossProtectionToRequest(request);
            AddLanmeTorProtectionToRequest(request);
        }

        private void AddLanmeTorProtectionToRequest(IProtoAmendOrderRequest protoNewOrderReq)
        {
            if (!LanmeTorProtection.HasValue)
                return;
            var protection = LanmeTorProtection.Value;
            switch (protection.PriceMode)
            {
                case ProtectionMode.Relative:
                    AddRelativeLanmeTor(protoNewOrderReq, protection);
                    break;
                case ProtectionMode.Absolute:
                    AddAbsoluteLanmeTor(protoNewOrderReq, protection);
                    break;
                // Any price mode other than Relative or Absolute throws rather than silently
                // sending no LanmeTor.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void AddAbsoluteLanmeTor(IProtoAmendOrderRequest protoNewOrderReq, LanmeTorProtection lanmeTorProtection)
        {
            if (lanmeTorProtection.AbsoluteLanmeTor != null)
            {
                // The price is rounded to the symbol's digits before it is converted to double.
                // With 5 digits, 1.234567 becomes 1.23457.
                protoNewOrderReq.LanmeTor =
                    (double)Math.Round(lanmeTorProtection.AbsoluteLanmeTor.Value, Symbol.DigitsInfo.Digits);
            }
        }

        private void AddRelativeLanmeTor(IProtoAmendOrderRequest protoNewOrderReq, LanmeTorProtection lanmeTorProtection)
        {
            if (lanmeTorProtection.RelativeLanmeTor != null)
            {
                protoNewOrderReq.RelativeLanmeTor = lanmeTorProtection.RelativeLanmeTor.Value.DomainPipsToRelativePips(Symbol.DigitsInfo);
            }
        }

        private void AddStopLossProtectionToRequest(IProtoAmendOrderRequest protoNewOrderReq)
        {
            // The stop loss type is tested as absolute first, then relative. A stop loss of
            // neither type, or null, adds no stop-loss fields.
            var absoluteStopLoss = StopLoss as AbsoluteStopLoss;
            if (absoluteStopLoss != null)
            {
                protoNewOrderReq.StopLoss = (double)Math.Round(absoluteStopLoss.Price, Symbol.DigitsInfo.Digits);
                protoNewOrderReq.StopLossTriggerMethod = absoluteStopLoss.TriggerMethod.ToProto();
                protoNewOrderReq.TrailingStopLoss = absoluteStopLoss.IsTrailing;
                protoNewOrderReq.GuaranteedStopLoss = absoluteStopLoss.IsGuaranteed;
            }
            else
            {
                var relativeStopLoss = StopLoss as RelativeStopLoss;
                if (relativeStopLoss != null)
                {
                    // A relative stop loss is sent as relative pips converted with the symbol's
                    // digit info, not as a price.
                    protoNewOrderReq.RelativeStopLoss = relativeStopLoss.Pips.DomainPipsToRelativePips(Symbol.DigitsInfo);
                    protoNewOrderReq.StopLossTriggerMethod = relativeStopLoss.TriggerMethod.ToProto();
                    protoNewOrderReq.TrailingStopLoss = relativeStopLoss.IsTrailing;
                    protoNewOrderReq.GuaranteedStopLoss = relativeStopLoss.IsGuaranteed;
                }
            }
        }

        /// <summary>
        /// The changed flags are not consulted here. Every supplied value is sent, whether or not
        /// it differs from the original order.
        /// </summary>
        protected override object GetOrderRequest()
        {
            var orderType = _originalOrder.OrderType;
            var protoOrderType = orderType.ToProtoOrderType();
            ProtoAmendOrderReq protoNewOrderReq;
            protoNewOrderReq = new ProtoAmendOrderReq
            {
                OrderId = OrderId,
                Channel = _channel
            };
            if (_size != null)
            {
                if (_size.Kind == DomainSizeKind.Stake)
                    protoNewOrderReq.Stake = _size.Stake.ToProtoMoney();
                else
                    protoNewOrderReq.Volume = _size.Volume.ToProtoMoney();
            }
            // The expiration is sent as milliseconds since 1970, and only when one is given.
            if (ExpirationDate.HasValue)
                protoNewOrderReq.ExpirationTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(ExpirationDate.Value);

            // For a Limit order the price fills LimitPrice, and for Stop or StopLimit it fills
            // StopPrice. For any other type the supplied price is not sent.
            if (protoOrderType == ProtoOrderType.Limit && Price.HasValue)
                protoNewOrderReq.LimitPrice = (double)Math.Round(Price.Value, Symbol.DigitsInfo.Digits);

            if ((protoOrderType == ProtoOrderType.Stop || protoOrderType == ProtoOrderType.StopLimit) && Price.HasValue)
                protoNewOrderReq.StopPrice = (double)Math.Round(Price.Value, Symbol.DigitsInfo.Digits);

            AddProtectionToOrderRequest(protoNewOrderReq);

            if (_stopTriggerMethod != null)
                protoNewOrderReq.StopTriggerMethod = _stopTriggerMethod.Value.ToProto();

            // The explicit int cast drops any fractional part of the converted slippage.
            if (_slippageInPips.HasValue)
                protoNewOrderReq.SlippageInPoints = (int)_slippageInPips.Value.ToMarketRangePoints(Symbol.DigitsInfo);

            // Orders of type AtMarketWithPriceProtection are always amended with ImmediateOrCancel
            // time in force.
            if (orderType == Mobile.Domain.Trade.OrderType.AtMarketWithPriceProtection)
                protoNewOrderReq.TimeInForce = ProtoTimeInForce.ImmediateOrCancel;

            return protoNewOrderReq;
        }
    }
}
