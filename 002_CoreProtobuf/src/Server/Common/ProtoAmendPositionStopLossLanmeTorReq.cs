/*
 * A protobuf-net request that names a position by PositionId and carries optional stop-loss
 * settings and a LanmeTor value. Each optional member keeps its value in a nullable backing field,
 * so "never set" stays distinct from a value equal to the default. protobuf-net calls the matching
 * ShouldSerialize method and writes the field only when it returns true. Log passes the same set
 * state to the logging builder, and the IHasPayloadType view exposes the message type as a number.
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
    /// Sets or removes the stop loss and the take-profit protection (LanmeTor) of a position.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Channel:{Channel};GuaranteedStopLoss:{GuaranteedStopLoss};LanmeTor:{LanmeTor};PositionId:{PositionId};StopLoss:{StopLoss};StopLossTriggerMethod:{StopLossTriggerMethod};TrailingStopLoss:{TrailingStopLoss}")]
    public class ProtoAmendPositionStopLossLanmeTorReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Holds wire fields whose numbers match no member here, so decoding and re-encoding keeps
        /// them; GetExtensionObject creates this store only when createIfMissing is true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_AMEND_POSITION_STOPLOSS_TAKE_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // Unset reads as PROTO_AMEND_POSITION_STOPLOSS_TAKE_REQ, the same value as
            // DefaultValue, so the getter reports another type only after one was assigned.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_AMEND_POSITION_STOPLOSS_TAKE_REQ;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// True as soon as the setter has run, even with the default value, so an explicit
        /// assignment is always written.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required and backed by a plain long, so it has no unset state and is written even when
        /// 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"positionId")]
        public long PositionId { get; set; }

        [ProtoMember(3, Name = @"channel")]
        [DefaultValue("")]
        public string Channel
        {
            // Null reads as an empty string; assigning null through the setter makes the field
            // unset again.
            get => __pbn__Channel ?? "";
            set => __pbn__Channel = value;
        }
        public bool ShouldSerializeChannel() => __pbn__Channel != null;
        public void ResetChannel() => __pbn__Channel = null;
        private string __pbn__Channel;

        [ProtoMember(4, Name = @"stopLoss")]
        public double StopLoss
        {
            // Unset reads 0.0, the same as an explicit zero, and only ShouldSerializeStopLoss
            // tells them apart: after StopLoss = 0 it returns true and field 4 is written as 0.
            get => __pbn__StopLoss.GetValueOrDefault();
            set => __pbn__StopLoss = value;
        }
        public bool ShouldSerializeStopLoss() => __pbn__StopLoss != null;
        public void ResetStopLoss() => __pbn__StopLoss = null;
        private double? __pbn__StopLoss;

        [ProtoMember(5, Name = @"stopLossTriggerMethod")]
        [DefaultValue(ProtoOrderTriggerMethod.TRADE)]
        public ProtoOrderTriggerMethod StopLossTriggerMethod
        {
            // Unset reads TRADE, so a request that never touches this reports TRADE locally but
            // sends nothing for field 5.
            get => __pbn__StopLossTriggerMethod ?? ProtoOrderTriggerMethod.TRADE;
            set => __pbn__StopLossTriggerMethod = value;
        }
        public bool ShouldSerializeStopLossTriggerMethod() => __pbn__StopLossTriggerMethod != null;
        public void ResetStopLossTriggerMethod() => __pbn__StopLossTriggerMethod = null;
        private ProtoOrderTriggerMethod? __pbn__StopLossTriggerMethod;

        [ProtoMember(6, Name = @"guaranteedStopLoss")]
        public bool GuaranteedStopLoss
        {
            get => __pbn__GuaranteedStopLoss.GetValueOrDefault();
            set => __pbn__GuaranteedStopLoss = value;
        }
        public bool ShouldSerializeGuaranteedStopLoss() => __pbn__GuaranteedStopLoss != null;
        public void ResetGuaranteedStopLoss() => __pbn__GuaranteedStopLoss = null;
        private bool? __pbn__GuaranteedStopLoss;

        [ProtoMember(7, Name = @"trailingStopLoss")]
        public bool TrailingStopLoss
        {
            get => __pbn__TrailingStopLoss.GetValueOrDefault();
            set => __pbn__TrailingStopLoss = value;
        }
        public bool ShouldSerializeTrailingStopLoss() => __pbn__TrailingStopLoss != null;
        public void ResetTrailingStopLoss() => __pbn__TrailingStopLoss = null;
        private bool? __pbn__TrailingStopLoss;

        [ProtoMember(8, Name = @"lanmeTor")]
        public double LanmeTor
        {
            get => __pbn__LanmeTor.GetValueOrDefault();
            set => __pbn__LanmeTor = value;
        }
        public bool ShouldSerializeLanmeTor() => __pbn__LanmeTor != null;
        public void ResetLanmeTor() => __pbn__LanmeTor = null;
        private double? __pbn__LanmeTor;

        /// <summary>
        /// Goes through the PayloadType getter, so an unset payload type still yields
        /// PROTO_AMEND_POSITION_STOPLOSS_TAKE_REQ as a uint.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // PositionId is passed without a set flag because it is required; each optional field
            // goes with its ShouldSerialize result, and PayloadType is not logged.
            builder.Property(PositionId, nameof(PositionId))
                .Property(Channel, ShouldSerializeChannel(), nameof(Channel))
                .Property(StopLoss, ShouldSerializeStopLoss(), nameof(StopLoss))
                .Property(StopLossTriggerMethod, ShouldSerializeStopLossTriggerMethod(), nameof(StopLossTriggerMethod))
                .Property(GuaranteedStopLoss, ShouldSerializeGuaranteedStopLoss(), nameof(GuaranteedStopLoss))
                .Property(TrailingStopLoss, ShouldSerializeTrailingStopLoss(), nameof(TrailingStopLoss))
                .Property(LanmeTor, ShouldSerializeLanmeTor(), nameof(LanmeTor));
        }
    }
}
