/*
 * Describes the money outcome of one close as a nested protobuf-net message. It has no payload
 * type and is carried inside ProtoJMDeal. Only ClosedVolume and EntryPrice are required; every
 * other field keeps a nullable backing value, whose getter returns a default when unset and whose
 * ShouldSerialize method tells protobuf-net and Log whether it was set. Profit, Swap, the
 * commissions and Balance all use the one MoneyDigits scale.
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
    /// What closing (part of) a position gave, for a closing deal of the copy history. Money fields
    /// are in units of 10^-MoneyDigits.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Balance:{Balance};BalanceVersion:{BalanceVersion};ClosedVolume:{ClosedVolume};Commission:{Commission};EntryPrice:{EntryPrice};IntroducingBrokerCommission:{IntroducingBrokerCommission};MirroringCommission:{MirroringCommission};MoneyDigits:{MoneyDigits};PnlConversionRate:{PnlConversionRate};PositionOpenTimestamp:{PositionOpenTimestamp};Profit:{Profit};Swap:{Swap}")]
    public class ProtoJMClosePositionDetail : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        /// <summary>
        /// Keeps unknown wire fields so they are kept when the detail is read and written again;
        /// created on demand by GetExtensionObject.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required fields are plain auto-properties: they are always written, even when 0, and
        /// have no presence flag.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"closedVolume")]
        public long ClosedVolume { get; set; }

        /// <summary>
        /// Unlike the money fields it is a double, not an integer count of 10^-MoneyDigits units.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"entryPrice")]
        public double EntryPrice { get; set; }

        [ProtoMember(3, Name = @"profit")]
        public long Profit
        {
            // Reads 0 when unset; a Profit of -250 with MoneyDigits 2 is a loss of 2.50.
            get => __pbn__Profit.GetValueOrDefault();
            set => __pbn__Profit = value;
        }
        /// <summary>
        /// Turns true once Profit is assigned, even to 0, so an explicit zero profit is written
        /// while an unset one is not; ResetProfit undoes the assignment.
        /// </summary>
        public bool ShouldSerializeProfit() => __pbn__Profit != null;
        public void ResetProfit() => __pbn__Profit = null;
        private long? __pbn__Profit;

        [ProtoMember(4, Name = @"swap")]
        public long Swap
        {
            get => __pbn__Swap.GetValueOrDefault();
            set => __pbn__Swap = value;
        }
        public bool ShouldSerializeSwap() => __pbn__Swap != null;
        public void ResetSwap() => __pbn__Swap = null;
        private long? __pbn__Swap;

        [ProtoMember(5, Name = @"commission")]
        public long Commission
        {
            get => __pbn__Commission.GetValueOrDefault();
            set => __pbn__Commission = value;
        }
        public bool ShouldSerializeCommission() => __pbn__Commission != null;
        public void ResetCommission() => __pbn__Commission = null;
        private long? __pbn__Commission;

        [ProtoMember(6, Name = @"introducingBrokerCommission")]
        public long IntroducingBrokerCommission
        {
            get => __pbn__IntroducingBrokerCommission.GetValueOrDefault();
            set => __pbn__IntroducingBrokerCommission = value;
        }
        public bool ShouldSerializeIntroducingBrokerCommission() => __pbn__IntroducingBrokerCommission != null;
        public void ResetIntroducingBrokerCommission() => __pbn__IntroducingBrokerCommission = null;
        private long? __pbn__IntroducingBrokerCommission;

        [ProtoMember(7, Name = @"mirroringCommission")]
        public long MirroringCommission
        {
            get => __pbn__MirroringCommission.GetValueOrDefault();
            set => __pbn__MirroringCommission = value;
        }
        public bool ShouldSerializeMirroringCommission() => __pbn__MirroringCommission != null;
        public void ResetMirroringCommission() => __pbn__MirroringCommission = null;
        private long? __pbn__MirroringCommission;

        [ProtoMember(8, Name = @"pnlConversionRate")]
        public double PnlConversionRate
        {
            // An unset rate reads as 0.0, so multiplying by it without checking
            // ShouldSerializePnlConversionRate would zero the result.
            get => __pbn__PnlConversionRate.GetValueOrDefault();
            set => __pbn__PnlConversionRate = value;
        }
        public bool ShouldSerializePnlConversionRate() => __pbn__PnlConversionRate != null;
        public void ResetPnlConversionRate() => __pbn__PnlConversionRate = null;
        private double? __pbn__PnlConversionRate;

        [ProtoMember(9, Name = @"positionOpenTimestamp")]
        public long PositionOpenTimestamp
        {
            // A raw long that Log formats through TimestampProperty; an unset value reads as 0.
            get => __pbn__PositionOpenTimestamp.GetValueOrDefault();
            set => __pbn__PositionOpenTimestamp = value;
        }
        public bool ShouldSerializePositionOpenTimestamp() => __pbn__PositionOpenTimestamp != null;
        public void ResetPositionOpenTimestamp() => __pbn__PositionOpenTimestamp = null;
        private long? __pbn__PositionOpenTimestamp;

        [ProtoMember(10, Name = @"moneyDigits")]
        [DefaultValue(2)]
        public uint MoneyDigits
        {
            // Falls back to 2: a Commission of 1500 then means 15.00, while the same 1500 with
            // MoneyDigits 4 would mean 0.15.
            get => __pbn__MoneyDigits ?? 2;
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        /// <summary>
        /// Account balance after the close.
        /// </summary>
        [ProtoMember(11, Name = @"balance")]
        public long Balance
        {
            // Scaled by MoneyDigits like the other money fields, and reads 0 when unset.
            get => __pbn__Balance.GetValueOrDefault();
            set => __pbn__Balance = value;
        }
        public bool ShouldSerializeBalance() => __pbn__Balance != null;
        public void ResetBalance() => __pbn__Balance = null;
        private long? __pbn__Balance;

        /// <summary>
        /// Raised by every balance change; a lower version is stale.
        /// </summary>
        [ProtoMember(12, Name = @"balanceVersion")]
        public long BalanceVersion
        {
            // When unset the getter gives 0, so such a detail ranks below any positive version.
            get => __pbn__BalanceVersion.GetValueOrDefault();
            set => __pbn__BalanceVersion = value;
        }
        public bool ShouldSerializeBalanceVersion() => __pbn__BalanceVersion != null;
        public void ResetBalanceVersion() => __pbn__BalanceVersion = null;
        private long? __pbn__BalanceVersion;

        public void Log(IProtoLogBuilder builder)
        {
            // The two required fields are logged without a presence flag and the others carry
            // theirs; PositionOpenTimestamp goes through TimestampProperty rather than Property.
            builder.Property(ClosedVolume, nameof(ClosedVolume))
                .Property(EntryPrice, nameof(EntryPrice))
                .Property(Profit, ShouldSerializeProfit(), nameof(Profit))
                .Property(Swap, ShouldSerializeSwap(), nameof(Swap))
                .Property(Commission, ShouldSerializeCommission(), nameof(Commission))
                .Property(IntroducingBrokerCommission, ShouldSerializeIntroducingBrokerCommission(), nameof(IntroducingBrokerCommission))
                .Property(MirroringCommission, ShouldSerializeMirroringCommission(), nameof(MirroringCommission))
                .Property(PnlConversionRate, ShouldSerializePnlConversionRate(), nameof(PnlConversionRate))
                .TimestampProperty(PositionOpenTimestamp, ShouldSerializePositionOpenTimestamp(), nameof(PositionOpenTimestamp))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits))
                .Property(Balance, ShouldSerializeBalance(), nameof(Balance))
                .Property(BalanceVersion, ShouldSerializeBalanceVersion(), nameof(BalanceVersion));
        }
    }
}
