/*
 * Builds the request to place an order as a protobuf-net message: symbol, order type and side are
 * required, and every other field is optional with a nullable backing value. An unset optional
 * field reads as its default through the getter and is skipped when serialized, because its
 * ShouldSerialize method returns false; its Reset method returns it to that state. Assigning any
 * value, even the default, marks the field as set. Log walks the same fields for a log builder and
 * passes each optional field's ShouldSerialize result, so presence travels with the value. The
 * payload type defaults to the new order request and is also readable as a uint through
 * IHasPayloadType.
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
    /// Places an order. Volume and Stake are in cents; relative stop loss and protection are in
    /// 1/100000 of a unit from the price.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BaseSlippagePrice:{BaseSlippagePrice};Channel:{Channel};CheckTolerance:{CheckTolerance};Comment:{Comment};DesiredVWAP:{DesiredVWAP};ExpirationTimestamp:{ExpirationTimestamp};GuaranteedStopLoss:{GuaranteedStopLoss};Label:{Label};LimitPrice:{LimitPrice};Method:{Method};OrderType:{OrderType};PositionId:{PositionId};RelativeLanmeTor:{RelativeLanmeTor};RelativeStopLoss:{RelativeStopLoss};SlippageInPoints:{SlippageInPoints};Stake:{Stake};StopLossTriggerMethod:{StopLossTriggerMethod};StopPrice:{StopPrice};SymbolId:{SymbolId};TimeInForce:{TimeInForce};TradeSide:{TradeSide};TrailingStopLoss:{TrailingStopLoss};Volume:{Volume}")]
    public class ProtoNewOrderReq : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoAmendOrderRequest
    {
        /// <summary>
        /// Holds fields read from the wire that this class does not declare, so they survive a
        /// read-and-write round trip. Extensible.GetExtensionObject creates it only when
        /// createIfMissing is true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_NEW_ORDER_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // An unset value still reads PROTO_NEW_ORDER_REQ, matching the DefaultValue attribute,
            // but nothing is written until it is assigned.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_NEW_ORDER_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so it is written even when 0 and a receiver always sees a symbol id.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        /// <summary>
        /// OrderType and TradeSide are required enums, written even when they hold the enum's zero
        /// value.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"orderType")]
        public ProtoOrderType OrderType { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"tradeSide")]
        public ProtoTradeSide TradeSide { get; set; }

        [ProtoMember(5, Name = @"volume")]
        public long Volume
        {
            // Volume and Stake are independent optional fields, so both, neither or just one can
            // be set. Example: assigning Volume = 0 marks it set, so 0 is written; an untouched
            // Volume also reads 0 but is omitted.
            get => __pbn__Volume.GetValueOrDefault();
            set => __pbn__Volume = value;
        }
        public bool ShouldSerializeVolume() => __pbn__Volume != null;
        /// <summary>
        /// Resetting clears presence, so the next serialization omits Volume even if an earlier one
        /// included it.
        /// </summary>
        public void ResetVolume() => __pbn__Volume = null;
        private long? __pbn__Volume;

        [ProtoMember(6, Name = @"stake")]
        public long Stake
        {
            get => __pbn__Stake.GetValueOrDefault();
            set => __pbn__Stake = value;
        }
        public bool ShouldSerializeStake() => __pbn__Stake != null;
        public void ResetStake() => __pbn__Stake = null;
        private long? __pbn__Stake;

        [ProtoMember(7, Name = @"channel")]
        [DefaultValue("")]
        public string Channel
        {
            // The setter stores the value as it is, so assigning null resets Channel to unset.
            // Assigning an empty string marks it set, and an empty string is written.
            get => __pbn__Channel ?? "";
            set => __pbn__Channel = value;
        }
        public bool ShouldSerializeChannel() => __pbn__Channel != null;
        public void ResetChannel() => __pbn__Channel = null;
        private string __pbn__Channel;

        /// <summary>
        /// This list is get-only and created empty, so it is never null. Callers and
        /// deserialization add items to it rather than replace it, and an empty list writes
        /// nothing.
        /// </summary>
        [ProtoMember(8, Name = @"additionalChannel")]
        public List<ProtoAdditionalChannel> AdditionalChannel { get; } = new List<ProtoAdditionalChannel>();

        [ProtoMember(9, Name = @"method")]
        [DefaultValue("")]
        public string Method
        {
            get => __pbn__Method ?? "";
            set => __pbn__Method = value;
        }
        public bool ShouldSerializeMethod() => __pbn__Method != null;
        public void ResetMethod() => __pbn__Method = null;
        private string __pbn__Method;

        [ProtoMember(10, Name = @"comment")]
        [DefaultValue("")]
        public string Comment
        {
            // Comment and Label behave like Channel: both read empty when unset, and assigning
            // null resets them.
            get => __pbn__Comment ?? "";
            set => __pbn__Comment = value;
        }
        public bool ShouldSerializeComment() => __pbn__Comment != null;
        public void ResetComment() => __pbn__Comment = null;
        private string __pbn__Comment;

        [ProtoMember(11, Name = @"label")]
        [DefaultValue("")]
        public string Label
        {
            get => __pbn__Label ?? "";
            set => __pbn__Label = value;
        }
        public bool ShouldSerializeLabel() => __pbn__Label != null;
        public void ResetLabel() => __pbn__Label = null;
        private string __pbn__Label;

        [ProtoMember(12, Name = @"limitPrice")]
        public double LimitPrice
        {
            // LimitPrice and StopPrice are plain doubles that this class does not scale. Both read
            // 0 when unset, so presence has to come from their ShouldSerialize methods.
            get => __pbn__LimitPrice.GetValueOrDefault();
            set => __pbn__LimitPrice = value;
        }
        public bool ShouldSerializeLimitPrice() => __pbn__LimitPrice != null;
        public void ResetLimitPrice() => __pbn__LimitPrice = null;
        private double? __pbn__LimitPrice;

        [ProtoMember(13, Name = @"stopPrice")]
        public double StopPrice
        {
            get => __pbn__StopPrice.GetValueOrDefault();
            set => __pbn__StopPrice = value;
        }
        public bool ShouldSerializeStopPrice() => __pbn__StopPrice != null;
        public void ResetStopPrice() => __pbn__StopPrice = null;
        private double? __pbn__StopPrice;

        [ProtoMember(14, Name = @"timeInForce")]
        [DefaultValue(ProtoTimeInForce.GOOD_TILL_CANCEL)]
        public ProtoTimeInForce TimeInForce
        {
            // An unset value reads GOOD_TILL_CANCEL. Assigning GOOD_TILL_CANCEL explicitly still
            // marks the field set and puts it on the wire.
            get => __pbn__TimeInForce ?? ProtoTimeInForce.GOOD_TILL_CANCEL;
            set => __pbn__TimeInForce = value;
        }
        public bool ShouldSerializeTimeInForce() => __pbn__TimeInForce != null;
        public void ResetTimeInForce() => __pbn__TimeInForce = null;
        private ProtoTimeInForce? __pbn__TimeInForce;

        [ProtoMember(15, Name = @"expirationTimestamp")]
        public long ExpirationTimestamp
        {
            // Log passes this through TimestampProperty. It reads 0 when no expiration was given.
            get => __pbn__ExpirationTimestamp.GetValueOrDefault();
            set => __pbn__ExpirationTimestamp = value;
        }
        public bool ShouldSerializeExpirationTimestamp() => __pbn__ExpirationTimestamp != null;
        public void ResetExpirationTimestamp() => __pbn__ExpirationTimestamp = null;
        private long? __pbn__ExpirationTimestamp;

        [ProtoMember(16, Name = @"positionId")]
        public long PositionId
        {
            // An unset value reads 0, which the getter cannot tell apart from an id of 0; use
            // ShouldSerializePositionId to tell them apart.
            get => __pbn__PositionId.GetValueOrDefault();
            set => __pbn__PositionId = value;
        }
        public bool ShouldSerializePositionId() => __pbn__PositionId != null;
        public void ResetPositionId() => __pbn__PositionId = null;
        private long? __pbn__PositionId;

        [ProtoMember(17, Name = @"relativeStopLoss")]
        public long RelativeStopLoss
        {
            // Worked example of the scale in the class summary: RelativeStopLoss = 150000 means
            // 150000 / 100000 = 1.5 away from the price.
            get => __pbn__RelativeStopLoss.GetValueOrDefault();
            set => __pbn__RelativeStopLoss = value;
        }
        public bool ShouldSerializeRelativeStopLoss() => __pbn__RelativeStopLoss != null;
        public void ResetRelativeStopLoss() => __pbn__RelativeStopLoss = null;
        private long? __pbn__RelativeStopLoss;

        [ProtoMember(18, Name = @"relativeLanmeTor")]
        public long RelativeLanmeTor
        {
            // Same long type as RelativeStopLoss, and it reads 0 when unset. Its presence is
            // independent of LanmeTor at field 27.
            get => __pbn__RelativeLanmeTor.GetValueOrDefault();
            set => __pbn__RelativeLanmeTor = value;
        }
        public bool ShouldSerializeRelativeLanmeTor() => __pbn__RelativeLanmeTor != null;
        public void ResetRelativeLanmeTor() => __pbn__RelativeLanmeTor = null;
        private long? __pbn__RelativeLanmeTor;

        [ProtoMember(19, Name = @"stopLossTriggerMethod")]
        [DefaultValue(ProtoOrderTriggerMethod.TRADE)]
        public ProtoOrderTriggerMethod StopLossTriggerMethod
        {
            // An unset value reads TRADE. StopLossTriggerMethod and StopTriggerMethod are separate
            // fields with separate presence, so setting one leaves the other unset.
            get => __pbn__StopLossTriggerMethod ?? ProtoOrderTriggerMethod.TRADE;
            set => __pbn__StopLossTriggerMethod = value;
        }
        public bool ShouldSerializeStopLossTriggerMethod() => __pbn__StopLossTriggerMethod != null;
        public void ResetStopLossTriggerMethod() => __pbn__StopLossTriggerMethod = null;
        private ProtoOrderTriggerMethod? __pbn__StopLossTriggerMethod;

        [ProtoMember(20, Name = @"trailingStopLoss")]
        public bool TrailingStopLoss
        {
            // The three boolean flags read false when unset. An explicit false is still written,
            // because presence comes from the backing bool? and not from the value.
            get => __pbn__TrailingStopLoss.GetValueOrDefault();
            set => __pbn__TrailingStopLoss = value;
        }
        public bool ShouldSerializeTrailingStopLoss() => __pbn__TrailingStopLoss != null;
        public void ResetTrailingStopLoss() => __pbn__TrailingStopLoss = null;
        private bool? __pbn__TrailingStopLoss;

        [ProtoMember(21, Name = @"guaranteedStopLoss")]
        public bool GuaranteedStopLoss
        {
            get => __pbn__GuaranteedStopLoss.GetValueOrDefault();
            set => __pbn__GuaranteedStopLoss = value;
        }
        public bool ShouldSerializeGuaranteedStopLoss() => __pbn__GuaranteedStopLoss != null;
        public void ResetGuaranteedStopLoss() => __pbn__GuaranteedStopLoss = null;
        private bool? __pbn__GuaranteedStopLoss;

        [ProtoMember(22, Name = @"checkTolerance")]
        public bool CheckTolerance
        {
            get => __pbn__CheckTolerance.GetValueOrDefault();
            set => __pbn__CheckTolerance = value;
        }
        public bool ShouldSerializeCheckTolerance() => __pbn__CheckTolerance != null;
        public void ResetCheckTolerance() => __pbn__CheckTolerance = null;
        private bool? __pbn__CheckTolerance;

        [ProtoMember(23, Name = @"desiredVWAP")]
        public double DesiredVWAP
        {
            // DesiredVWAP, BaseSlippagePrice and SlippageInPoints are independent optional fields;
            // this class does not require them to be set together.
            get => __pbn__DesiredVWAP.GetValueOrDefault();
            set => __pbn__DesiredVWAP = value;
        }
        public bool ShouldSerializeDesiredVWAP() => __pbn__DesiredVWAP != null;
        public void ResetDesiredVWAP() => __pbn__DesiredVWAP = null;
        private double? __pbn__DesiredVWAP;

        [ProtoMember(24, Name = @"baseSlippagePrice")]
        public double BaseSlippagePrice
        {
            // An unset value reads 0.0, which can also be sent as a real value, so check
            // ShouldSerializeBaseSlippagePrice when reading it.
            get => __pbn__BaseSlippagePrice.GetValueOrDefault();
            set => __pbn__BaseSlippagePrice = value;
        }
        public bool ShouldSerializeBaseSlippagePrice() => __pbn__BaseSlippagePrice != null;
        public void ResetBaseSlippagePrice() => __pbn__BaseSlippagePrice = null;
        private double? __pbn__BaseSlippagePrice;

        [ProtoMember(25, Name = @"slippageInPoints")]
        public int SlippageInPoints
        {
            // This is an int, unlike the double price fields around it, and it reads 0 when unset.
            get => __pbn__SlippageInPoints.GetValueOrDefault();
            set => __pbn__SlippageInPoints = value;
        }
        public bool ShouldSerializeSlippageInPoints() => __pbn__SlippageInPoints != null;
        public void ResetSlippageInPoints() => __pbn__SlippageInPoints = null;
        private int? __pbn__SlippageInPoints;

        [ProtoMember(26, Name = @"stopLoss")]
        public double StopLoss
        {
            // StopLoss and LanmeTor are double fields, separate from the scaled long fields
            // RelativeStopLoss and RelativeLanmeTor. Each has its own presence, so either or both
            // may be sent.
            get => __pbn__StopLoss.GetValueOrDefault();
            set => __pbn__StopLoss = value;
        }
        public bool ShouldSerializeStopLoss() => __pbn__StopLoss != null;
        public void ResetStopLoss() => __pbn__StopLoss = null;
        private double? __pbn__StopLoss;

        [ProtoMember(27, Name = @"lanmeTor")]
        public double LanmeTor
        {
            get => __pbn__LanmeTor.GetValueOrDefault();
            set => __pbn__LanmeTor = value;
        }
        public bool ShouldSerializeLanmeTor() => __pbn__LanmeTor != null;
        public void ResetLanmeTor() => __pbn__LanmeTor = null;
        private double? __pbn__LanmeTor;

        [ProtoMember(28, Name = @"stopTriggerMethod")]
        [DefaultValue(ProtoOrderTriggerMethod.TRADE)]
        public ProtoOrderTriggerMethod StopTriggerMethod
        {
            // Field numbers 1 to 28 are all taken. A new field needs an unused number, because
            // reusing one would make older readers decode it as the wrong field.
            get => __pbn__StopTriggerMethod ?? ProtoOrderTriggerMethod.TRADE;
            set => __pbn__StopTriggerMethod = value;
        }
        public bool ShouldSerializeStopTriggerMethod() => __pbn__StopTriggerMethod != null;
        public void ResetStopTriggerMethod() => __pbn__StopTriggerMethod = null;
        private ProtoOrderTriggerMethod? __pbn__StopTriggerMethod;

        /// <summary>
        /// Returns the same enum value cast to uint, including the PROTO_NEW_ORDER_REQ fallback
        /// when PayloadType was never set.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Required fields pass only their value; optional fields also pass their
            // ShouldSerialize result. The order here is not field-number order: StopLoss, LanmeTor
            // and StopTriggerMethod come right after PositionId and before RelativeStopLoss.
            // PayloadType is not logged.
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(OrderType, nameof(OrderType))
                .Property(TradeSide, nameof(TradeSide))
                .Property(Volume, ShouldSerializeVolume(), nameof(Volume))
                .Property(Stake, ShouldSerializeStake(), nameof(Stake))
                .Property(Channel, ShouldSerializeChannel(), nameof(Channel))
                .ListProperty(AdditionalChannel, nameof(AdditionalChannel))
                .Property(Method, ShouldSerializeMethod(), nameof(Method))
                .Property(Comment, ShouldSerializeComment(), nameof(Comment))
                .Property(Label, ShouldSerializeLabel(), nameof(Label))
                .Property(LimitPrice, ShouldSerializeLimitPrice(), nameof(LimitPrice))
                .Property(StopPrice, ShouldSerializeStopPrice(), nameof(StopPrice))
                .Property(TimeInForce, ShouldSerializeTimeInForce(), nameof(TimeInForce))
                .TimestampProperty(ExpirationTimestamp, ShouldSerializeExpirationTimestamp(), nameof(ExpirationTimestamp))
                .Property(PositionId, ShouldSerializePositionId(), nameof(PositionId))
                .Property(StopLoss, ShouldSerializeStopLoss(), nameof(StopLoss))
                .Property(LanmeTor, ShouldSerializeLanmeTor(), nameof(LanmeTor))
                .Property(StopTriggerMethod, ShouldSerializeStopTriggerMethod(), nameof(StopTriggerMethod))
                .Property(RelativeStopLoss, ShouldSerializeRelativeStopLoss(), nameof(RelativeStopLoss))
                .Property(RelativeLanmeTor, ShouldSerializeRelativeLanmeTor(), nameof(RelativeLanmeTor))
                .Property(StopLossTriggerMethod, ShouldSerializeStopLossTriggerMethod(), nameof(StopLossTriggerMethod))
                .Property(TrailingStopLoss, ShouldSerializeTrailingStopLoss(), nameof(TrailingStopLoss))
                .Property(GuaranteedStopLoss, ShouldSerializeGuaranteedStopLoss(), nameof(GuaranteedStopLoss))
                .Property(CheckTolerance, ShouldSerializeCheckTolerance(), nameof(CheckTolerance))
                .Property(DesiredVWAP, ShouldSerializeDesiredVWAP(), nameof(DesiredVWAP))
                .Property(BaseSlippagePrice, ShouldSerializeBaseSlippagePrice(), nameof(BaseSlippagePrice))
                .Property(SlippageInPoints, ShouldSerializeSlippageInPoints(), nameof(SlippageInPoints));
        }
    }
}
