/*
 * Describes one introduced trader as a protobuf-net message. The trader id, the login and the
 * creation time are required; every other field is optional and keeps its presence in a nullable
 * backing field. Numeric getters read 0 or false when a field is absent, strings read their
 * DefaultValue text, and MoneyDigits reads 2, while each ShouldSerialize method reports whether
 * the field was really set. GetId and GetCreationStamp expose the trader id and the creation time
 * through IId and IStampable. Log lists every field, with a presence flag for each optional one.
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
    /// A trader who registered through the partner. Money fields are in units of 10^-MoneyDigits;
    /// volumes in USD cents.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Balance:{Balance};CreationDate:{CreationDate};DepositCurrency:{DepositCurrency};Email:{Email};GroupMonthlyVolumeInUsd:{GroupMonthlyVolumeInUsd};IbBonus:{IbBonus};IntroducingBroker:{IntroducingBroker};LastLoginDate:{LastLoginDate};Login:{Login};MoneyDigits:{MoneyDigits};MonthlyVolumeInUsd:{MonthlyVolumeInUsd};Name:{Name};Phone:{Phone};RankId:{RankId};RebateRate:{RebateRate};TraderId:{TraderId}")]
    public class ProtoIntroducedTrader : IExtensible, ILoggableProtoObject, IProtoMoneyDigits, IId, IStampable
    {
        /// <summary>
        /// Receives wire fields that this contract does not declare. Extensible creates it lazily,
        /// and those fields are kept when the message is serialized again.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// GetId returns this value, so it is the key that identifies this record through IId, not
        /// Login.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"traderId")]
        public long TraderId { get; set; }

        /// <summary>
        /// Required like TraderId, so it is written even when 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"login")]
        public long Login { get; set; }

        /// <summary>
        /// Unix milliseconds.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"creationDate")]
        public long CreationDate { get; set; }

        /// <summary>
        /// Unix milliseconds; absent when the trader never logged in.
        /// </summary>
        [ProtoMember(4, Name = @"lastLoginDate")]
        public long LastLoginDate
        {
            // Unset reads 0, which is also a valid millisecond value. Use
            // ShouldSerializeLastLoginDate to spot a trader who never logged in.
            get => __pbn__LastLoginDate.GetValueOrDefault();
            set => __pbn__LastLoginDate = value;
        }
        public bool ShouldSerializeLastLoginDate() => __pbn__LastLoginDate != null;
        public void ResetLastLoginDate() => __pbn__LastLoginDate = null;
        private long? __pbn__LastLoginDate;

        [ProtoMember(5, Name = @"balance")]
        public long Balance
        {
            // Scaled by MoneyDigits: a Balance of 123456 with MoneyDigits 2 is 1234.56, and with
            // MoneyDigits 3 the same number is 123.456. Absent reads 0.
            get => __pbn__Balance.GetValueOrDefault();
            set => __pbn__Balance = value;
        }
        public bool ShouldSerializeBalance() => __pbn__Balance != null;
        public void ResetBalance() => __pbn__Balance = null;
        private long? __pbn__Balance;

        [ProtoMember(6, Name = @"depositCurrency")]
        [DefaultValue("")]
        public string DepositCurrency
        {
            // Unset returns the DefaultValue text. Assigning that same text still marks the field
            // present and writes it, and assigning null makes it absent again.
            get => __pbn__DepositCurrency ?? "";
            set => __pbn__DepositCurrency = value;
        }
        public bool ShouldSerializeDepositCurrency() => __pbn__DepositCurrency != null;
        public void ResetDepositCurrency() => __pbn__DepositCurrency = null;
        private string __pbn__DepositCurrency;

        [ProtoMember(7, Name = @"rebateRate")]
        public int RebateRate
        {
            // Absent reads 0. ShouldSerializeRebateRate tells an unset rate from an explicit 0.
            get => __pbn__RebateRate.GetValueOrDefault();
            set => __pbn__RebateRate = value;
        }
        public bool ShouldSerializeRebateRate() => __pbn__RebateRate != null;
        public void ResetRebateRate() => __pbn__RebateRate = null;
        private int? __pbn__RebateRate;

        /// <summary>
        /// Whether the trader is a partner himself.
        /// </summary>
        [ProtoMember(8, Name = @"introducingBroker")]
        public bool IntroducingBroker
        {
            get => __pbn__IntroducingBroker.GetValueOrDefault();
            set => __pbn__IntroducingBroker = value;
        }
        public bool ShouldSerializeIntroducingBroker() => __pbn__IntroducingBroker != null;
        public void ResetIntroducingBroker() => __pbn__IntroducingBroker = null;
        private bool? __pbn__IntroducingBroker;

        [ProtoMember(9, Name = @"name")]
        [DefaultValue("")]
        public string Name
        {
            // Name, Email and Phone follow the same rule: the getter never returns null, and null
            // passed to the setter clears the field's presence.
            get => __pbn__Name ?? "";
            set => __pbn__Name = value;
        }
        public bool ShouldSerializeName() => __pbn__Name != null;
        public void ResetName() => __pbn__Name = null;
        private string __pbn__Name;

        [ProtoMember(10, Name = @"email")]
        [DefaultValue("")]
        public string Email
        {
            get => __pbn__Email ?? "";
            set => __pbn__Email = value;
        }
        public bool ShouldSerializeEmail() => __pbn__Email != null;
        public void ResetEmail() => __pbn__Email = null;
        private string __pbn__Email;

        [ProtoMember(11, Name = @"phone")]
        [DefaultValue("")]
        public string Phone
        {
            get => __pbn__Phone ?? "";
            set => __pbn__Phone = value;
        }
        public bool ShouldSerializePhone() => __pbn__Phone != null;
        public void ResetPhone() => __pbn__Phone = null;
        private string __pbn__Phone;

        [ProtoMember(12, Name = @"monthlyVolumeInUsd")]
        public long MonthlyVolumeInUsd
        {
            // USD cents, per the summary: 150000 is 1500.00 USD. It does not follow MoneyDigits
            // the way Balance does.
            get => __pbn__MonthlyVolumeInUsd.GetValueOrDefault();
            set => __pbn__MonthlyVolumeInUsd = value;
        }
        public bool ShouldSerializeMonthlyVolumeInUsd() => __pbn__MonthlyVolumeInUsd != null;
        public void ResetMonthlyVolumeInUsd() => __pbn__MonthlyVolumeInUsd = null;
        private long? __pbn__MonthlyVolumeInUsd;

        [ProtoMember(13, Name = @"groupMonthlyVolumeInUsd")]
        public long GroupMonthlyVolumeInUsd
        {
            // Same cents unit as MonthlyVolumeInUsd. Absent reads 0, so check
            // ShouldSerializeGroupMonthlyVolumeInUsd before treating 0 as a real volume.
            get => __pbn__GroupMonthlyVolumeInUsd.GetValueOrDefault();
            set => __pbn__GroupMonthlyVolumeInUsd = value;
        }
        public bool ShouldSerializeGroupMonthlyVolumeInUsd() => __pbn__GroupMonthlyVolumeInUsd != null;
        public void ResetGroupMonthlyVolumeInUsd() => __pbn__GroupMonthlyVolumeInUsd = null;
        private long? __pbn__GroupMonthlyVolumeInUsd;

        [ProtoMember(14, Name = @"rankId")]
        public int RankId
        {
            // Absent reads 0, so 0 should not be taken as a real rank without checking
            // ShouldSerializeRankId.
            get => __pbn__RankId.GetValueOrDefault();
            set => __pbn__RankId = value;
        }
        public bool ShouldSerializeRankId() => __pbn__RankId != null;
        public void ResetRankId() => __pbn__RankId = null;
        private int? __pbn__RankId;

        [ProtoMember(15, Name = @"ibBonus")]
        public long IbBonus
        {
            // Absent reads 0; ShouldSerializeIbBonus tells a missing bonus from one set to zero.
            get => __pbn__IbBonus.GetValueOrDefault();
            set => __pbn__IbBonus = value;
        }
        public bool ShouldSerializeIbBonus() => __pbn__IbBonus != null;
        public void ResetIbBonus() => __pbn__IbBonus = null;
        private long? __pbn__IbBonus;

        [ProtoMember(16, Name = @"moneyDigits")]
        [DefaultValue(2)]
        public uint MoneyDigits
        {
            // Absent reads as 2 rather than 0, so readers that scale the money fields still get a
            // digit count. ShouldSerializeMoneyDigits stays false until a value is assigned, so
            // the fallback 2 is never written.
            get => __pbn__MoneyDigits ?? 2;
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        /// <summary>
        /// IId key: the trader id, not the login.
        /// </summary>
        public long GetId() => TraderId;
        /// <summary>
        /// The IStampable time comes from CreationDate, converted from Unix milliseconds to a
        /// DateTime by UnixTimeFormatHelper. LastLoginDate plays no part in it.
        /// </summary>
        public System.DateTime GetCreationStamp() => UnixTimeFormatHelper.GetDateTimeFromMilliseconds(CreationDate);

        public void Log(IProtoLogBuilder builder)
        {
            // The three required fields go in without a flag; every optional field is passed with
            // its ShouldSerialize result in field-number order.
            builder.Property(TraderId, nameof(TraderId))
                .Property(Login, nameof(Login))
                .Property(CreationDate, nameof(CreationDate))
                .Property(LastLoginDate, ShouldSerializeLastLoginDate(), nameof(LastLoginDate))
                .Property(Balance, ShouldSerializeBalance(), nameof(Balance))
                .Property(DepositCurrency, ShouldSerializeDepositCurrency(), nameof(DepositCurrency))
                .Property(RebateRate, ShouldSerializeRebateRate(), nameof(RebateRate))
                .Property(IntroducingBroker, ShouldSerializeIntroducingBroker(), nameof(IntroducingBroker))
                .Property(Name, ShouldSerializeName(), nameof(Name))
                .Property(Email, ShouldSerializeEmail(), nameof(Email))
                .Property(Phone, ShouldSerializePhone(), nameof(Phone))
                .Property(MonthlyVolumeInUsd, ShouldSerializeMonthlyVolumeInUsd(), nameof(MonthlyVolumeInUsd))
                .Property(GroupMonthlyVolumeInUsd, ShouldSerializeGroupMonthlyVolumeInUsd(), nameof(GroupMonthlyVolumeInUsd))
                .Property(RankId, ShouldSerializeRankId(), nameof(RankId))
                .Property(IbBonus, ShouldSerializeIbBonus(), nameof(IbBonus))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
