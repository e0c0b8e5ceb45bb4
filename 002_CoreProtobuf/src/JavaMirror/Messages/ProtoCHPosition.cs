/*
 * A protobuf-net message for one open position. Identity, side, symbol, volume, price and open
 * time are required and always written. Timestamp, profit, swap, commission and digit fields are
 * optional, each held in a nullable backing field. An optional property reads 0, or 2 for
 * MoneyDigits, when absent, so its ShouldSerialize method is the only way to tell absent from a
 * real value. Log walks every field in field-number order.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// An open position of a copying or providing account. Money fields are in units of
    /// 10^-MoneyDigits and absent when unknown; Volume is in cents of units.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Commission:{Commission};EntryPrice:{EntryPrice};IntroducingBrokerCommission:{IntroducingBrokerCommission};MirroringCommission:{MirroringCommission};MoneyDigits:{MoneyDigits};OpenTimestamp:{OpenTimestamp};PositionId:{PositionId};Profit:{Profit};Swap:{Swap};Symbol:{Symbol};TradeSide:{TradeSide};UtcLastUpdateTimestamp:{UtcLastUpdateTimestamp};Volume:{Volume}")]
    public class ProtoCHPosition : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        /// <summary>
        /// Holds fields the reader did not recognize, so they are written back out when this object
        /// is serialized again.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Fields 1 to 6 are IsRequired, so they are written on every serialization even when they
        /// hold 0 or a default value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"positionId")]
        public long PositionId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"tradeSide")]
        public ProtoCMTradeSide TradeSide { get; set; }

        /// <summary>
        /// Symbol is a nested message that nothing here creates, so a new position holds null until
        /// a caller or the reader sets it.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"symbol")]
        public ProtoCHSymbolInfo Symbol { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"volume")]
        public long Volume { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"entryPrice")]
        public double EntryPrice { get; set; }

        [ProtoMember(6, IsRequired = true, Name = @"openTimestamp")]
        public long OpenTimestamp { get; set; }

        [ProtoMember(7, Name = @"utcLastUpdateTimestamp")]
        public long UtcLastUpdateTimestamp
        {
            get => __pbn__UtcLastUpdateTimestamp.GetValueOrDefault();
            set => __pbn__UtcLastUpdateTimestamp = value;
        }
        /// <summary>
        /// The same presence pattern covers fields 7 to 13. The method returns true only after a
        /// setter call, and the matching Reset method makes the field absent again, so its getter
        /// falls back to the default.
        /// </summary>
        public bool ShouldSerializeUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp != null;
        public void ResetUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp = null;
        private long? __pbn__UtcLastUpdateTimestamp;

        [ProtoMember(8, Name = @"profit")]
        public long Profit
        {
            // With MoneyDigits unset the scale is 2. A Profit of 12345 then stands for 123.45, and
            // -50 stands for -0.50.
            get => __pbn__Profit.GetValueOrDefault();
            set => __pbn__Profit = value;
        }
        public bool ShouldSerializeProfit() => __pbn__Profit != null;
        public void ResetProfit() => __pbn__Profit = null;
        private long? __pbn__Profit;

        [ProtoMember(9, Name = @"swap")]
        public long Swap
        {
            get => __pbn__Swap.GetValueOrDefault();
            set => __pbn__Swap = value;
        }
        public bool ShouldSerializeSwap() => __pbn__Swap != null;
        public void ResetSwap() => __pbn__Swap = null;
        private long? __pbn__Swap;

        [ProtoMember(10, Name = @"commission")]
        public long Commission
        {
            get => __pbn__Commission.GetValueOrDefault();
            set => __pbn__Commission = value;
        }
        public bool ShouldSerializeCommission() => __pbn__Commission != null;
        public void ResetCommission() => __pbn__Commission = null;
        private long? __pbn__Commission;

        [ProtoMember(11, Name = @"mirroringCommission")]
        public long MirroringCommission
        {
            get => __pbn__MirroringCommission.GetValueOrDefault();
            set => __pbn__MirroringCommission = value;
        }
        public bool ShouldSerializeMirroringCommission() => __pbn__MirroringCommission != null;
        public void ResetMirroringCommission() => __pbn__MirroringCommission = null;
        private long? __pbn__MirroringCommission;

        [ProtoMember(12, Name = @"introducingBrokerCommission")]
        public long IntroducingBrokerCommission
        {
            get => __pbn__IntroducingBrokerCommission.GetValueOrDefault();
            set => __pbn__IntroducingBrokerCommission = value;
        }
        public bool ShouldSerializeIntroducingBrokerCommission() => __pbn__IntroducingBrokerCommission != null;
        public void ResetIntroducingBrokerCommission() => __pbn__IntroducingBrokerCommission = null;
        private long? __pbn__IntroducingBrokerCommission;

        /// <summary>
        /// The attribute and the getter fallback both say 2. Keeping them equal makes the declared
        /// default match what a reader gets when field 13 is absent.
        /// </summary>
        [ProtoMember(13, Name = @"moneyDigits")]
        [DefaultValue(2)]
        public uint MoneyDigits
        {
            // A message without field 13 reads 2 here. One that explicitly carries 0 reads 0, and
            // ShouldSerializeMoneyDigits returns true.
            get => __pbn__MoneyDigits ?? 2;
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        /// <summary>
        /// Reached through ILoggableProtoObject, this method returns nothing and only appends to
        /// the builder it is given.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            // Required fields go in as plain values, and timestamps go through TimestampProperty.
            // Each optional field is passed with its ShouldSerialize result, so the builder
            // receives whether a 0 was set or only defaulted.
            builder.Property(PositionId, nameof(PositionId))
                .Property(TradeSide, nameof(TradeSide))
                .Property(Symbol, nameof(Symbol))
                .Property(Volume, nameof(Volume))
                .Property(EntryPrice, nameof(EntryPrice))
                .TimestampProperty(OpenTimestamp, nameof(OpenTimestamp))
                .TimestampProperty(UtcLastUpdateTimestamp, ShouldSerializeUtcLastUpdateTimestamp(), nameof(UtcLastUpdateTimestamp))
                .Property(Profit, ShouldSerializeProfit(), nameof(Profit))
                .Property(Swap, ShouldSerializeSwap(), nameof(Swap))
                .Property(Commission, ShouldSerializeCommission(), nameof(Commission))
                .Property(MirroringCommission, ShouldSerializeMirroringCommission(), nameof(MirroringCommission))
                .Property(IntroducingBrokerCommission, ShouldSerializeIntroducingBrokerCommission(), nameof(IntroducingBrokerCommission))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
