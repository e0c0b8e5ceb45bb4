/*
 * Describes the instrument side of an order or position as a protobuf-net contract. Symbol, volume
 * and side are required and always written. The open time, lot size, spread-betting flag, stake
 * and measurement units are optional, each kept in a nullable field with a ShouldSerialize and
 * Reset pair. Log passes each optional field's set flag alongside its value and writes the open
 * time through TimestampProperty.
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
    /// What an order or a position trades: symbol, side and size. Volume, stake and lot size are in
    /// cents.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("LotSize:{LotSize};MeasurementUnits:{MeasurementUnits};OpenTimestamp:{OpenTimestamp};SpreadBetting:{SpreadBetting};Stake:{Stake};SymbolId:{SymbolId};TradeSide:{TradeSide};Volume:{Volume}")]
    public class ProtoTradeData : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        /// <summary>
        /// In cents, so 100000 means 1000.00. Required, so it is written even when 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"volume")]
        public long Volume { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"tradeSide")]
        public ProtoTradeSide TradeSide { get; set; }

        [ProtoMember(4, Name = @"openTimestamp")]
        public long OpenTimestamp
        {
            // Reads 0 when the open time is absent. ShouldSerializeOpenTimestamp is the only way
            // to tell that from a real timestamp of 0.
            get => __pbn__OpenTimestamp.GetValueOrDefault();
            set => __pbn__OpenTimestamp = value;
        }
        public bool ShouldSerializeOpenTimestamp() => __pbn__OpenTimestamp != null;
        public void ResetOpenTimestamp() => __pbn__OpenTimestamp = null;
        private long? __pbn__OpenTimestamp;

        [ProtoMember(5, Name = @"lotSize")]
        public long LotSize
        {
            // Also in cents. Unset reads 0, which only ShouldSerializeLotSize separates from a
            // real zero.
            get => __pbn__LotSize.GetValueOrDefault();
            set => __pbn__LotSize = value;
        }
        public bool ShouldSerializeLotSize() => __pbn__LotSize != null;
        public void ResetLotSize() => __pbn__LotSize = null;
        private long? __pbn__LotSize;

        [ProtoMember(6, Name = @"spreadBetting")]
        public bool SpreadBetting
        {
            // Unset reads false, the same as an explicit false. Only ShouldSerializeSpreadBetting
            // differs between the two.
            get => __pbn__SpreadBetting.GetValueOrDefault();
            set => __pbn__SpreadBetting = value;
        }
        public bool ShouldSerializeSpreadBetting() => __pbn__SpreadBetting != null;
        public void ResetSpreadBetting() => __pbn__SpreadBetting = null;
        private bool? __pbn__SpreadBetting;

        [ProtoMember(7, Name = @"stake")]
        public long Stake
        {
            // In cents like Volume, so 250 is 2.50. Unset reads 0.
            get => __pbn__Stake.GetValueOrDefault();
            set => __pbn__Stake = value;
        }
        public bool ShouldSerializeStake() => __pbn__Stake != null;
        public void ResetStake() => __pbn__Stake = null;
        private long? __pbn__Stake;

        [ProtoMember(8, Name = @"measurementUnits")]
        [DefaultValue("")]
        public string MeasurementUnits
        {
            // Unset reads as an empty string while ShouldSerializeMeasurementUnits is false.
            // Assigning null makes the field unset again. Assigning an empty string marks it set,
            // so an empty value is written.
            get => __pbn__MeasurementUnits ?? "";
            set => __pbn__MeasurementUnits = value;
        }
        public bool ShouldSerializeMeasurementUnits() => __pbn__MeasurementUnits != null;
        public void ResetMeasurementUnits() => __pbn__MeasurementUnits = null;
        private string __pbn__MeasurementUnits;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(Volume, nameof(Volume))
                .Property(TradeSide, nameof(TradeSide))
                .TimestampProperty(OpenTimestamp, ShouldSerializeOpenTimestamp(), nameof(OpenTimestamp))
                .Property(LotSize, ShouldSerializeLotSize(), nameof(LotSize))
                .Property(SpreadBetting, ShouldSerializeSpreadBetting(), nameof(SpreadBetting))
                .Property(Stake, ShouldSerializeStake(), nameof(Stake))
                .Property(MeasurementUnits, ShouldSerializeMeasurementUnits(), nameof(MeasurementUnits));
        }
    }
}
