/*
 * Describes one deal of an introduced trader and what the partner earned on it, as a protobuf-net
 * message. The deal id, login, symbol and execution time are required; the volume, the earnings
 * and the flags are optional, with presence kept in nullable backing fields. The money getters
 * read 0 when absent and MoneyDigits reads 2. GetId and GetCreationStamp expose the deal id and
 * execution time through IId and IStampable. Log prints the execution time as a timestamp and each
 * optional field with its presence flag.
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
    /// A deal of a trader the partner introduced, with what the partner earned on it. Money fields
    /// are in units of 10^-MoneyDigits; FilledVolume is in cents of units.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("DealId:{DealId};ExecutionTimestamp:{ExecutionTimestamp};FilledVolume:{FilledVolume};IbCommissionsPaid:{IbCommissionsPaid};IntroducingBrokerCommission:{IntroducingBrokerCommission};Login:{Login};MoneyDigits:{MoneyDigits};PocketCommission:{PocketCommission};PocketMarkup:{PocketMarkup};Rebate:{Rebate};SymbolId:{SymbolId}")]
    public class ProtoIntroducingBrokerDeal : IExtensible, ILoggableProtoObject, IProtoMoneyDigits, IId, IStampable
    {
        /// <summary>
        /// Keeps wire fields that this contract does not declare. Extensible creates it on first
        /// need, so they are written back on re-serialization.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// GetId returns this value, so the deal id, not the login, is the record's IId key.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"dealId")]
        public long DealId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"login")]
        public long Login { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        /// <summary>
        /// Unix milliseconds, required and always written. GetCreationStamp and Log both read it as
        /// a time.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"executionTimestamp")]
        public long ExecutionTimestamp { get; set; }

        [ProtoMember(5, Name = @"filledVolume")]
        public long FilledVolume
        {
            // Cents of units: 10000 is 100 units. Absent reads 0, and ShouldSerializeFilledVolume
            // tells that apart from an explicit 0.
            get => __pbn__FilledVolume.GetValueOrDefault();
            set => __pbn__FilledVolume = value;
        }
        public bool ShouldSerializeFilledVolume() => __pbn__FilledVolume != null;
        public void ResetFilledVolume() => __pbn__FilledVolume = null;
        private long? __pbn__FilledVolume;

        [ProtoMember(6, Name = @"ibCommissionsPaid")]
        public bool IbCommissionsPaid
        {
            // Absent reads false, the same as an explicit false; ShouldSerializeIbCommissionsPaid
            // shows whether the flag was sent.
            get => __pbn__IbCommissionsPaid.GetValueOrDefault();
            set => __pbn__IbCommissionsPaid = value;
        }
        public bool ShouldSerializeIbCommissionsPaid() => __pbn__IbCommissionsPaid != null;
        public void ResetIbCommissionsPaid() => __pbn__IbCommissionsPaid = null;
        private bool? __pbn__IbCommissionsPaid;

        [ProtoMember(7, Name = @"introducingBrokerCommission")]
        public long IntroducingBrokerCommission
        {
            // Scaled by MoneyDigits: 1575 with MoneyDigits 2 is 15.75, and with MoneyDigits 4 it
            // is 0.1575. PocketCommission, PocketMarkup and Rebate use the same scale.
            get => __pbn__IntroducingBrokerCommission.GetValueOrDefault();
            set => __pbn__IntroducingBrokerCommission = value;
        }
        public bool ShouldSerializeIntroducingBrokerCommission() => __pbn__IntroducingBrokerCommission != null;
        public void ResetIntroducingBrokerCommission() => __pbn__IntroducingBrokerCommission = null;
        private long? __pbn__IntroducingBrokerCommission;

        [ProtoMember(8, Name = @"pocketCommission")]
        public long PocketCommission
        {
            // Absent reads 0, so a missing amount looks like a zero one unless
            // ShouldSerializePocketCommission is checked.
            get => __pbn__PocketCommission.GetValueOrDefault();
            set => __pbn__PocketCommission = value;
        }
        public bool ShouldSerializePocketCommission() => __pbn__PocketCommission != null;
        public void ResetPocketCommission() => __pbn__PocketCommission = null;
        private long? __pbn__PocketCommission;

        [ProtoMember(9, Name = @"pocketMarkup")]
        public long PocketMarkup
        {
            get => __pbn__PocketMarkup.GetValueOrDefault();
            set => __pbn__PocketMarkup = value;
        }
        public bool ShouldSerializePocketMarkup() => __pbn__PocketMarkup != null;
        public void ResetPocketMarkup() => __pbn__PocketMarkup = null;
        private long? __pbn__PocketMarkup;

        [ProtoMember(10, Name = @"rebate")]
        public long Rebate
        {
            // Same scale and absence rule as the other money fields.
            get => __pbn__Rebate.GetValueOrDefault();
            set => __pbn__Rebate = value;
        }
        public bool ShouldSerializeRebate() => __pbn__Rebate != null;
        public void ResetRebate() => __pbn__Rebate = null;
        private long? __pbn__Rebate;

        [ProtoMember(11, Name = @"moneyDigits")]
        [DefaultValue(2)]
        public uint MoneyDigits
        {
            // Absent reads as 2 rather than 0, so the money fields still scale by two digits. The
            // fallback is never written, because ShouldSerializeMoneyDigits stays false until a
            // value is assigned.
            get => __pbn__MoneyDigits ?? 2;
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        /// <summary>
        /// IId key for the deal.
        /// </summary>
        public long GetId() => DealId;
        /// <summary>
        /// The IStampable time is the execution time, converted from Unix milliseconds to a
        /// DateTime by UnixTimeFormatHelper.
        /// </summary>
        public System.DateTime GetCreationStamp() => UnixTimeFormatHelper.GetDateTimeFromMilliseconds(ExecutionTimestamp);

        public void Log(IProtoLogBuilder builder)
        {
            // The required fields go in without flags, ExecutionTimestamp through
            // TimestampProperty, and each optional field with its ShouldSerialize result in
            // field-number order.
            builder.Property(DealId, nameof(DealId))
                .Property(Login, nameof(Login))
                .Property(SymbolId, nameof(SymbolId))
                .TimestampProperty(ExecutionTimestamp, nameof(ExecutionTimestamp))
                .Property(FilledVolume, ShouldSerializeFilledVolume(), nameof(FilledVolume))
                .Property(IbCommissionsPaid, ShouldSerializeIbCommissionsPaid(), nameof(IbCommissionsPaid))
                .Property(IntroducingBrokerCommission, ShouldSerializeIntroducingBrokerCommission(), nameof(IntroducingBrokerCommission))
                .Property(PocketCommission, ShouldSerializePocketCommission(), nameof(PocketCommission))
                .Property(PocketMarkup, ShouldSerializePocketMarkup(), nameof(PocketMarkup))
                .Property(Rebate, ShouldSerializeRebate(), nameof(Rebate))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
