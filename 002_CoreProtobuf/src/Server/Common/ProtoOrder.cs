/*
 * Holds an order's state as a protobuf-net message. Id, trade data, type and status are required
 * and always written; execution, pricing, expiry and protection fields are optional. Each optional
 * field keeps a nullable backing value: when unset, the getter returns a default, ShouldSerialize
 * returns false so the field stays off the wire, and Reset puts it back in that state. TradeData
 * is a nested message object that is logged as a single property. Log gives the builder every
 * field, with presence flags for the optional ones, and formats the two time fields through
 * TimestampProperty.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// An order as the trading server keeps it; symbol, side and volume are in TradeData.
    /// ExecutedVolume is in cents.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ExecutedVolume:{ExecutedVolume};ExecutionPrice:{ExecutionPrice};IsStopOut:{IsStopOut};LimitPrice:{LimitPrice};OrderId:{OrderId};OrderStatus:{OrderStatus};OrderType:{OrderType};PositionId:{PositionId};StopPrice:{StopPrice};TimeInForce:{TimeInForce};TradeData:{TradeData};UtcLastUpdateTimestamp:{UtcLastUpdateTimestamp}")]
    public class ProtoOrder : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps fields this class does not declare when a message is read, so writing the object
        /// back keeps them too.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required and always written, so an order id of 0 still appears on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"orderId")]
        public long OrderId { get; set; }

        /// <summary>
        /// A required nested message. The getter returns whatever was assigned or read, with no
        /// fallback object.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"tradeData")]
        public ProtoTradeData TradeData { get; set; }

        /// <summary>
        /// OrderType and OrderStatus are required enums, written even when they hold the enum's
        /// zero value.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"orderType")]
        public ProtoOrderType OrderType { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"orderStatus")]
        public ProtoOrderStatus OrderStatus { get; set; }

        [ProtoMember(5, Name = @"positionId")]
        public long PositionId
        {
            // Reads 0 when no position id is set; ShouldSerializePositionId tells the two cases
            // apart.
            get => __pbn__PositionId.GetValueOrDefault();
            set => __pbn__PositionId = value;
        }
        public bool ShouldSerializePositionId() => __pbn__PositionId != null;
        public void ResetPositionId() => __pbn__PositionId = null;
        private long? __pbn__PositionId;

        [ProtoMember(6, Name = @"executionPrice")]
        public double ExecutionPrice
        {
            // An unset value reads 0.0, the same as an execution at price 0, so presence decides
            // whether an execution price was sent.
            get => __pbn__ExecutionPrice.GetValueOrDefault();
            set => __pbn__ExecutionPrice = value;
        }
        public bool ShouldSerializeExecutionPrice() => __pbn__ExecutionPrice != null;
        public void ResetExecutionPrice() => __pbn__ExecutionPrice = null;
        private double? __pbn__ExecutionPrice;

        [ProtoMember(7, Name = @"executedVolume")]
        public long ExecutedVolume
        {
            // Example: an order read with executedVolume 0 has ShouldSerializeExecutedVolume true,
            // while one read without the field also reads 0 but with false.
            get => __pbn__ExecutedVolume.GetValueOrDefault();
            set => __pbn__ExecutedVolume = value;
        }
        public bool ShouldSerializeExecutedVolume() => __pbn__ExecutedVolume != null;
        public void ResetExecutedVolume() => __pbn__ExecutedVolume = null;
        private long? __pbn__ExecutedVolume;

        [ProtoMember(8, Name = @"limitPrice")]
        public double LimitPrice
        {
            // LimitPrice and StopPrice are independent, and nothing in this class ties either of
            // them to OrderType.
            get => __pbn__LimitPrice.GetValueOrDefault();
            set => __pbn__LimitPrice = value;
        }
        public bool ShouldSerializeLimitPrice() => __pbn__LimitPrice != null;
        public void ResetLimitPrice() => __pbn__LimitPrice = null;
        private double? __pbn__LimitPrice;

        [ProtoMember(9, Name = @"stopPrice")]
        public double StopPrice
        {
            get => __pbn__StopPrice.GetValueOrDefault();
            set => __pbn__StopPrice = value;
        }
        public bool ShouldSerializeStopPrice() => __pbn__StopPrice != null;
        public void ResetStopPrice() => __pbn__StopPrice = null;
        private double? __pbn__StopPrice;

        [ProtoMember(10, Name = @"timeInForce")]
        [DefaultValue(ProtoTimeInForce.GOOD_TILL_CANCEL)]
        public ProtoTimeInForce TimeInForce
        {
            // An unset value reads GOOD_TILL_CANCEL but writes nothing; an explicit
            // GOOD_TILL_CANCEL is written.
            get => __pbn__TimeInForce ?? ProtoTimeInForce.GOOD_TILL_CANCEL;
            set => __pbn__TimeInForce = value;
        }
        public bool ShouldSerializeTimeInForce() => __pbn__TimeInForce != null;
        /// <summary>
        /// Reset returns the field to unset, so GOOD_TILL_CANCEL is read again and not written.
        /// </summary>
        public void ResetTimeInForce() => __pbn__TimeInForce = null;
        private ProtoTimeInForce? __pbn__TimeInForce;

        [ProtoMember(11, Name = @"isStopOut")]
        public bool IsStopOut
        {
            // Reads false both when unset and when sent as false; ShouldSerializeIsStopOut
            // separates the two cases.
            get => __pbn__IsStopOut.GetValueOrDefault();
            set => __pbn__IsStopOut = value;
        }
        public bool ShouldSerializeIsStopOut() => __pbn__IsStopOut != null;
        public void ResetIsStopOut() => __pbn__IsStopOut = null;
        private bool? __pbn__IsStopOut;

        [ProtoMember(12, Name = @"utcLastUpdateTimestamp")]
        public long UtcLastUpdateTimestamp
        {
            // Optional here, unlike the required timestamp in ProtoManagerSymbol. An unset value
            // reads 0 and is still passed to TimestampProperty, with a false presence flag.
            get => __pbn__UtcLastUpdateTimestamp.GetValueOrDefault();
            set => __pbn__UtcLastUpdateTimestamp = value;
        }
        public bool ShouldSerializeUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp != null;
        public void ResetUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp = null;
        private long? __pbn__UtcLastUpdateTimestamp;

        /// <summary>
        /// When a good-till-date order expires, in Unix milliseconds.
        /// </summary>
        [ProtoMember(13, Name = @"expirationTimestamp")]
        public long ExpirationTimestamp
        {
            // An unset value reads 0; presence tells whether an expiration was given at all.
            get => __pbn__ExpirationTimestamp.GetValueOrDefault();
            set => __pbn__ExpirationTimestamp = value;
        }
        public bool ShouldSerializeExpirationTimestamp() => __pbn__ExpirationTimestamp != null;
        public void ResetExpirationTimestamp() => __pbn__ExpirationTimestamp = null;
        private long? __pbn__ExpirationTimestamp;

        [ProtoMember(14, Name = @"stopLoss")]
        public double StopLoss
        {
            // StopLoss and LanmeTor are doubles with separate presence, and each reads 0.0 when
            // unset.
            get => __pbn__StopLoss.GetValueOrDefault();
            set => __pbn__StopLoss = value;
        }
        public bool ShouldSerializeStopLoss() => __pbn__StopLoss != null;
        public void ResetStopLoss() => __pbn__StopLoss = null;
        private double? __pbn__StopLoss;

        [ProtoMember(15, Name = @"lanmeTor")]
        public double LanmeTor
        {
            // Follows the same presence rule as StopLoss, so setting one leaves the other unset.
            get => __pbn__LanmeTor.GetValueOrDefault();
            set => __pbn__LanmeTor = value;
        }
        public bool ShouldSerializeLanmeTor() => __pbn__LanmeTor != null;
        public void ResetLanmeTor() => __pbn__LanmeTor = null;
        private double? __pbn__LanmeTor;

        [ProtoMember(16, Name = @"stopLossTriggerMethod")]
        [DefaultValue(ProtoOrderTriggerMethod.TRADE)]
        public ProtoOrderTriggerMethod StopLossTriggerMethod
        {
            // An unset value reads TRADE, matching DefaultValue, and nothing is written until it
            // is assigned.
            get => __pbn__StopLossTriggerMethod ?? ProtoOrderTriggerMethod.TRADE;
            set => __pbn__StopLossTriggerMethod = value;
        }
        public bool ShouldSerializeStopLossTriggerMethod() => __pbn__StopLossTriggerMethod != null;
        public void ResetStopLossTriggerMethod() => __pbn__StopLossTriggerMethod = null;
        private ProtoOrderTriggerMethod? __pbn__StopLossTriggerMethod;

        [ProtoMember(17, Name = @"trailingStopLoss")]
        public bool TrailingStopLoss
        {
            // TrailingStopLoss and GuaranteedStopLoss are independent flags that read false when
            // unset.
            get => __pbn__TrailingStopLoss.GetValueOrDefault();
            set => __pbn__TrailingStopLoss = value;
        }
        public bool ShouldSerializeTrailingStopLoss() => __pbn__TrailingStopLoss != null;
        public void ResetTrailingStopLoss() => __pbn__TrailingStopLoss = null;
        private bool? __pbn__TrailingStopLoss;

        [ProtoMember(18, Name = @"guaranteedStopLoss")]
        public bool GuaranteedStopLoss
        {
            // Field 18 is the highest number in use. An added field needs a new number, because
            // reusing one would make older readers decode it as a different field.
            get => __pbn__GuaranteedStopLoss.GetValueOrDefault();
            set => __pbn__GuaranteedStopLoss = value;
        }
        public bool ShouldSerializeGuaranteedStopLoss() => __pbn__GuaranteedStopLoss != null;
        public void ResetGuaranteedStopLoss() => __pbn__GuaranteedStopLoss = null;
        private bool? __pbn__GuaranteedStopLoss;

        public void Log(IProtoLogBuilder builder)
        {
            // Logs in field-number order. Required fields go without a presence flag, and
            // TradeData is passed as one object for the builder to format.
            builder.Property(OrderId, nameof(OrderId))
                .Property(TradeData, nameof(TradeData))
                .Property(OrderType, nameof(OrderType))
                .Property(OrderStatus, nameof(OrderStatus))
                .Property(PositionId, ShouldSerializePositionId(), nameof(PositionId))
                .Property(ExecutionPrice, ShouldSerializeExecutionPrice(), nameof(ExecutionPrice))
                .Property(ExecutedVolume, ShouldSerializeExecutedVolume(), nameof(ExecutedVolume))
                .Property(LimitPrice, ShouldSerializeLimitPrice(), nameof(LimitPrice))
                .Property(StopPrice, ShouldSerializeStopPrice(), nameof(StopPrice))
                .Property(TimeInForce, ShouldSerializeTimeInForce(), nameof(TimeInForce))
                .Property(IsStopOut, ShouldSerializeIsStopOut(), nameof(IsStopOut))
                .TimestampProperty(UtcLastUpdateTimestamp, ShouldSerializeUtcLastUpdateTimestamp(), nameof(UtcLastUpdateTimestamp))
                .TimestampProperty(ExpirationTimestamp, ShouldSerializeExpirationTimestamp(), nameof(ExpirationTimestamp))
                .Property(StopLoss, ShouldSerializeStopLoss(), nameof(StopLoss))
                .Property(LanmeTor, ShouldSerializeLanmeTor(), nameof(LanmeTor))
                .Property(StopLossTriggerMethod, ShouldSerializeStopLossTriggerMethod(), nameof(StopLossTriggerMethod))
                .Property(TrailingStopLoss, ShouldSerializeTrailingStopLoss(), nameof(TrailingStopLoss))
                .Property(GuaranteedStopLoss, ShouldSerializeGuaranteedStopLoss(), nameof(GuaranteedStopLoss));
        }
    }
}
