/*
 * Carries one trading position as a protobuf-net message that is nested in other messages, since
 * it has no payload type of its own. Four members are marked required and are written on every
 * serialize; the rest are optional, each backed by a nullable field whose null state means "not
 * set". The ShouldSerialize methods read that null state, so protobuf-net writes an optional
 * member only after its setter has run, and the matching Reset method returns it to unset. Log
 * hands every member to the builder in tag order.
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
    /// An open or closed position; symbol, side and volume are in TradeData.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("PositionId:{PositionId};PositionStatus:{PositionStatus};Price:{Price};StopLoss:{StopLoss};LanmeTor:{LanmeTor};TradeData:{TradeData};UtcLastUpdateTimestamp:{UtcLastUpdateTimestamp}")]
    public class ProtoPosition : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Holds any fields whose tags this class does not declare, so they survive a read and a
        /// later re-write; GetExtensionObject creates the holder only when createIfMissing is true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required members are written on every serialize, even when they hold 0, so they have no
        /// unset state and no ShouldSerialize method.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"positionId")]
        public long PositionId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"tradeData")]
        public ProtoTradeData TradeData { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"positionStatus")]
        public ProtoPositionStatus PositionStatus { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"price")]
        public double Price { get; set; }

        [ProtoMember(5, Name = @"stopLoss")]
        public double StopLoss
        {
            // An unset stop loss reads as 0.0, the same as one set to 0. For example, a fresh
            // instance returns 0.0 and omits tag 5, while after StopLoss = 0 it still returns 0.0
            // but writes tag 5.
            get => __pbn__StopLoss.GetValueOrDefault();
            set => __pbn__StopLoss = value;
        }
        /// <summary>
        /// protobuf-net finds this method by name and calls it to decide whether to write tag 5;
        /// every optional member below uses the same ShouldSerialize and Reset pair.
        /// </summary>
        public bool ShouldSerializeStopLoss() => __pbn__StopLoss != null;
        public void ResetStopLoss() => __pbn__StopLoss = null;
        private double? __pbn__StopLoss;

        [ProtoMember(6, Name = @"lanmeTor")]
        public double LanmeTor
        {
            get => __pbn__LanmeTor.GetValueOrDefault();
            set => __pbn__LanmeTor = value;
        }
        public bool ShouldSerializeLanmeTor() => __pbn__LanmeTor != null;
        public void ResetLanmeTor() => __pbn__LanmeTor = null;
        private double? __pbn__LanmeTor;

        [ProtoMember(7, Name = @"utcLastUpdateTimestamp")]
        public long UtcLastUpdateTimestamp
        {
            get => __pbn__UtcLastUpdateTimestamp.GetValueOrDefault();
            set => __pbn__UtcLastUpdateTimestamp = value;
        }
        public bool ShouldSerializeUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp != null;
        public void ResetUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp = null;
        private long? __pbn__UtcLastUpdateTimestamp;

        [ProtoMember(8, Name = @"stopLossTriggerMethod")]
        [DefaultValue(ProtoOrderTriggerMethod.TRADE)]
        public ProtoOrderTriggerMethod StopLossTriggerMethod
        {
            // Unlike the numeric options, an unset trigger method reads as TRADE, matching the
            // DefaultValue attribute. Tag 8 is written only after an explicit set, even when the
            // value set is TRADE.
            get => __pbn__StopLossTriggerMethod ?? ProtoOrderTriggerMethod.TRADE;
            set => __pbn__StopLossTriggerMethod = value;
        }
        public bool ShouldSerializeStopLossTriggerMethod() => __pbn__StopLossTriggerMethod != null;
        public void ResetStopLossTriggerMethod() => __pbn__StopLossTriggerMethod = null;
        private ProtoOrderTriggerMethod? __pbn__StopLossTriggerMethod;

        [ProtoMember(9, Name = @"trailingStopLoss")]
        public bool TrailingStopLoss
        {
            get => __pbn__TrailingStopLoss.GetValueOrDefault();
            set => __pbn__TrailingStopLoss = value;
        }
        public bool ShouldSerializeTrailingStopLoss() => __pbn__TrailingStopLoss != null;
        public void ResetTrailingStopLoss() => __pbn__TrailingStopLoss = null;
        private bool? __pbn__TrailingStopLoss;

        [ProtoMember(10, Name = @"guaranteedStopLoss")]
        public bool GuaranteedStopLoss
        {
            get => __pbn__GuaranteedStopLoss.GetValueOrDefault();
            set => __pbn__GuaranteedStopLoss = value;
        }
        public bool ShouldSerializeGuaranteedStopLoss() => __pbn__GuaranteedStopLoss != null;
        public void ResetGuaranteedStopLoss() => __pbn__GuaranteedStopLoss = null;
        private bool? __pbn__GuaranteedStopLoss;

        public void Log(IProtoLogBuilder builder)
        {
            // Optional members pass their ShouldSerialize result, because that flag is the only
            // way to tell an explicit 0 or false from an unset member.
            builder.Property(PositionId, nameof(PositionId))
                .Property(TradeData, nameof(TradeData))
                .Property(PositionStatus, nameof(PositionStatus))
                .Property(Price, nameof(Price))
                .Property(StopLoss, ShouldSerializeStopLoss(), nameof(StopLoss))
                .Property(LanmeTor, ShouldSerializeLanmeTor(), nameof(LanmeTor))
                .TimestampProperty(UtcLastUpdateTimestamp, ShouldSerializeUtcLastUpdateTimestamp(), nameof(UtcLastUpdateTimestamp))
                .Property(StopLossTriggerMethod, ShouldSerializeStopLossTriggerMethod(), nameof(StopLossTriggerMethod))
                .Property(TrailingStopLoss, ShouldSerializeTrailingStopLoss(), nameof(TrailingStopLoss))
                .Property(GuaranteedStopLoss, ShouldSerializeGuaranteedStopLoss(), nameof(GuaranteedStopLoss));
        }
    }
}
