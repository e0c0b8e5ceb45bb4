/*
 * Amends one existing order, named by the required OrderId; every other field is optional and kept
 * in a nullable backing field. A field left null is not written, so the receiver can leave that
 * part of the order alone. A field set to 0, false or its enum default is still sent as a change.
 * Getters hide the null by returning 0, false, an empty string or an enum default, so check
 * presence with the ShouldSerialize methods and clear it with the Reset methods.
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
    /// Changes a pending order; only the fields that are set change.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Channel:{Channel};ExpirationTimestamp:{ExpirationTimestamp};GuaranteedStopLoss:{GuaranteedStopLoss};LanmeTor:{LanmeTor};LimitPrice:{LimitPrice};OrderId:{OrderId};RelativeLanmeTor:{RelativeLanmeTor};RelativeStopLoss:{RelativeStopLoss};SlippageInPoints:{SlippageInPoints};Stake:{Stake};StopLoss:{StopLoss};StopLossTriggerMethod:{StopLossTriggerMethod};StopPrice:{StopPrice};StopTriggerMethod:{StopTriggerMethod};TimeInForce:{TimeInForce};TrailingStopLoss:{TrailingStopLoss};Volume:{Volume}")]
    public class ProtoAmendOrderReq : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoAmendOrderRequest
    {
        /// <summary>
        /// Keeps fields this contract does not declare, so they survive being read and written
        /// again.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_AMEND_ORDER_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // Falls back to PROTO_AMEND_ORDER_REQ; the enum here is ProtoCSPayloadType, not the
            // ProtoCHPayloadType used by the JM messages.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_AMEND_ORDER_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// The only required field, so it is always written, even when 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"orderId")]
        public long OrderId { get; set; }

        [ProtoMember(3, Name = @"channel")]
        [DefaultValue("")]
        public string Channel
        {
            // Unset reads as an empty string; ShouldSerializeChannel tells whether an empty string
            // was really sent.
            get => __pbn__Channel ?? "";
            set => __pbn__Channel = value;
        }
        public bool ShouldSerializeChannel() => __pbn__Channel != null;
        public void ResetChannel() => __pbn__Channel = null;
        private string __pbn__Channel;

        [ProtoMember(4, Name = @"volume")]
        public long Volume
        {
            // Unset reads as 0. Assigning 0 still marks the field present and writes it; only
            // ResetVolume takes it back out of the message.
            get => __pbn__Volume.GetValueOrDefault();
            set => __pbn__Volume = value;
        }
        public bool ShouldSerializeVolume() => __pbn__Volume != null;
        public void ResetVolume() => __pbn__Volume = null;
        private long? __pbn__Volume;

        /// <summary>
        /// Follows the same presence rule as Volume, and nothing here stops both from being set on
        /// one request.
        /// </summary>
        [ProtoMember(5, Name = @"stake")]
        public long Stake
        {
            get => __pbn__Stake.GetValueOrDefault();
            set => __pbn__Stake = value;
        }
        public bool ShouldSerializeStake() => __pbn__Stake != null;
        public void ResetStake() => __pbn__Stake = null;
        private long? __pbn__Stake;

        [ProtoMember(6, Name = @"limitPrice")]
        public double LimitPrice
        {
            // Without a presence flag, a double of 0.0 would be ambiguous; the nullable field
            // keeps "not sent" apart from an explicit 0.
            get => __pbn__LimitPrice.GetValueOrDefault();
            set => __pbn__LimitPrice = value;
        }
        public bool ShouldSerializeLimitPrice() => __pbn__LimitPrice != null;
        public void ResetLimitPrice() => __pbn__LimitPrice = null;
        private double? __pbn__LimitPrice;

        [ProtoMember(7, Name = @"stopPrice")]
        public double StopPrice
        {
            // Same presence rule as LimitPrice, with its own flag.
            get => __pbn__StopPrice.GetValueOrDefault();
            set => __pbn__StopPrice = value;
        }
        public bool ShouldSerializeStopPrice() => __pbn__StopPrice != null;
        public void ResetStopPrice() => __pbn__StopPrice = null;
        private double? __pbn__StopPrice;

        [ProtoMember(8, Name = @"stopTriggerMethod")]
        [DefaultValue(ProtoOrderTriggerMethod.TRADE)]
        public ProtoOrderTriggerMethod StopTriggerMethod
        {
            // Unset reads as TRADE, the same as its DefaultValue, so an unset trigger method and
            // an explicit TRADE look alike through the getter; only
            // ShouldSerializeStopTriggerMethod separates them.
            get => __pbn__StopTriggerMethod ?? ProtoOrderTriggerMethod.TRADE;
            set => __pbn__StopTriggerMethod = value;
        }
        public bool ShouldSerializeStopTriggerMethod() => __pbn__StopTriggerMethod != null;
        public void ResetStopTriggerMethod() => __pbn__StopTriggerMethod = null;
        private ProtoOrderTriggerMethod? __pbn__StopTriggerMethod;

        [ProtoMember(9, Name = @"timeInForce")]
        [DefaultValue(ProtoTimeInForce.GOOD_TILL_CANCEL)]
        public ProtoTimeInForce TimeInForce
        {
            // Unset reads as GOOD_TILL_CANCEL; assigning that value still marks the field present,
            // even though it equals the default.
            get => __pbn__TimeInForce ?? ProtoTimeInForce.GOOD_TILL_CANCEL;
            set => __pbn__TimeInForce = value;
        }
        public bool ShouldSerializeTimeInForce() => __pbn__TimeInForce != null;
        public void ResetTimeInForce() => __pbn__TimeInForce = null;
        private ProtoTimeInForce? __pbn__TimeInForce;

        [ProtoMember(10, Name = @"expirationTimestamp")]
        public long ExpirationTimestamp
        {
            // Unset reads as 0; Log passes it through TimestampProperty rather than Property.
            get => __pbn__ExpirationTimestamp.GetValueOrDefault();
            set => __pbn__ExpirationTimestamp = value;
        }
        public bool ShouldSerializeExpirationTimestamp() => __pbn__ExpirationTimestamp != null;
        public void ResetExpirationTimestamp() => __pbn__ExpirationTimestamp = null;
        private long? __pbn__ExpirationTimestamp;

        [ProtoMember(11, Name = @"stopLoss")]
        public double StopLoss
        {
            // A double, while RelativeStopLoss is a long; each has its own presence flag, and
            // nothing here stops both from being set.
            get => __pbn__StopLoss.GetValueOrDefault();
            set => __pbn__StopLoss = value;
        }
        public bool ShouldSerializeStopLoss() => __pbn__StopLoss != null;
        public void ResetStopLoss() => __pbn__StopLoss = null;
        private double? __pbn__StopLoss;

        [ProtoMember(12, Name = @"relativeStopLoss")]
        public long RelativeStopLoss
        {
            get => __pbn__RelativeStopLoss.GetValueOrDefault();
            set => __pbn__RelativeStopLoss = value;
        }
        public bool ShouldSerializeRelativeStopLoss() => __pbn__RelativeStopLoss != null;
        public void ResetRelativeStopLoss() => __pbn__RelativeStopLoss = null;
        private long? __pbn__RelativeStopLoss;

        [ProtoMember(13, Name = @"stopLossTriggerMethod")]
        [DefaultValue(ProtoOrderTriggerMethod.TRADE)]
        public ProtoOrderTriggerMethod StopLossTriggerMethod
        {
            // Defaults to TRADE like StopTriggerMethod, but has its own independent presence flag.
            get => __pbn__StopLossTriggerMethod ?? ProtoOrderTriggerMethod.TRADE;
            set => __pbn__StopLossTriggerMethod = value;
        }
        public bool ShouldSerializeStopLossTriggerMethod() => __pbn__StopLossTriggerMethod != null;
        public void ResetStopLossTriggerMethod() => __pbn__StopLossTriggerMethod = null;
        private ProtoOrderTriggerMethod? __pbn__StopLossTriggerMethod;

        [ProtoMember(14, Name = @"trailingStopLoss")]
        public bool TrailingStopLoss
        {
            // Has three states: unset, true and false. ResetTrailingStopLoss returns it to unset,
            // which the getter shows as false.
            get => __pbn__TrailingStopLoss.GetValueOrDefault();
            set => __pbn__TrailingStopLoss = value;
        }
        public bool ShouldSerializeTrailingStopLoss() => __pbn__TrailingStopLoss != null;
        public void ResetTrailingStopLoss() => __pbn__TrailingStopLoss = null;
        private bool? __pbn__TrailingStopLoss;

        [ProtoMember(15, Name = @"guaranteedStopLoss")]
        public bool GuaranteedStopLoss
        {
            // Same three-state rule as TrailingStopLoss: a false sent explicitly differs from one
            // never sent.
            get => __pbn__GuaranteedStopLoss.GetValueOrDefault();
            set => __pbn__GuaranteedStopLoss = value;
        }
        public bool ShouldSerializeGuaranteedStopLoss() => __pbn__GuaranteedStopLoss != null;
        public void ResetGuaranteedStopLoss() => __pbn__GuaranteedStopLoss = null;
        private bool? __pbn__GuaranteedStopLoss;

        [ProtoMember(16, Name = @"lanmeTor")]
        public double LanmeTor
        {
            // A double paired with the long RelativeLanmeTor, like the StopLoss pair; each has its
            // own presence flag.
            get => __pbn__LanmeTor.GetValueOrDefault();
            set => __pbn__LanmeTor = value;
        }
        public bool ShouldSerializeLanmeTor() => __pbn__LanmeTor != null;
        public void ResetLanmeTor() => __pbn__LanmeTor = null;
        private double? __pbn__LanmeTor;

        [ProtoMember(17, Name = @"relativeLanmeTor")]
        public long RelativeLanmeTor
        {
            get => __pbn__RelativeLanmeTor.GetValueOrDefault();
            set => __pbn__RelativeLanmeTor = value;
        }
        public bool ShouldSerializeRelativeLanmeTor() => __pbn__RelativeLanmeTor != null;
        public void ResetRelativeLanmeTor() => __pbn__RelativeLanmeTor = null;
        private long? __pbn__RelativeLanmeTor;

        [ProtoMember(18, Name = @"slippageInPoints")]
        public int SlippageInPoints
        {
            // An int, unlike the long relative fields; unset reads as 0.
            get => __pbn__SlippageInPoints.GetValueOrDefault();
            set => __pbn__SlippageInPoints = value;
        }
        public bool ShouldSerializeSlippageInPoints() => __pbn__SlippageInPoints != null;
        public void ResetSlippageInPoints() => __pbn__SlippageInPoints = null;
        private int? __pbn__SlippageInPoints;

        /// <summary>
        /// Casts the enum to uint, giving the ProtoCSPayloadType number for dispatch.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // OrderId goes without a presence flag because it is required. Every other field goes
            // with its ShouldSerialize result, so the builder knows which fields the amend
            // actually carries.
            builder.Property(OrderId, nameof(OrderId))
                .Property(Channel, ShouldSerializeChannel(), nameof(Channel))
                .Property(Volume, ShouldSerializeVolume(), nameof(Volume))
                .Property(Stake, ShouldSerializeStake(), nameof(Stake))
                .Property(LimitPrice, ShouldSerializeLimitPrice(), nameof(LimitPrice))
                .Property(StopPrice, ShouldSerializeStopPrice(), nameof(StopPrice))
                .Property(StopTriggerMethod, ShouldSerializeStopTriggerMethod(), nameof(StopTriggerMethod))
                .Property(TimeInForce, ShouldSerializeTimeInForce(), nameof(TimeInForce))
                .TimestampProperty(ExpirationTimestamp, ShouldSerializeExpirationTimestamp(), nameof(ExpirationTimestamp))
                .Property(StopLoss, ShouldSerializeStopLoss(), nameof(StopLoss))
                .Property(RelativeStopLoss, ShouldSerializeRelativeStopLoss(), nameof(RelativeStopLoss))
                .Property(StopLossTriggerMethod, ShouldSerializeStopLossTriggerMethod(), nameof(StopLossTriggerMethod))
                .Property(TrailingStopLoss, ShouldSerializeTrailingStopLoss(), nameof(TrailingStopLoss))
                .Property(GuaranteedStopLoss, ShouldSerializeGuaranteedStopLoss(), nameof(GuaranteedStopLoss))
                .Property(LanmeTor, ShouldSerializeLanmeTor(), nameof(LanmeTor))
                .Property(RelativeLanmeTor, ShouldSerializeRelativeLanmeTor(), nameof(RelativeLanmeTor))
                .Property(SlippageInPoints, ShouldSerializeSlippageInPoints(), nameof(SlippageInPoints));
        }
    }
}
