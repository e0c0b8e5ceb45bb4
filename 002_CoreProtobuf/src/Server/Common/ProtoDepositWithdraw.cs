/*
 * Records one balance change as a protobuf-net message. The id, time, delta and resulting balance
 * are required, while MoneyDigits, the note and the change type are optional, with nullable
 * backing fields. GetCreationStamp turns the change time into a DateTime, and Log lists every
 * field, passing set flags for the optional ones.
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
    /// One balance change of an account. Amounts are scaled by MoneyDigits.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Balance:{Balance};BalanceHistoryId:{BalanceHistoryId};ChangeTimestamp:{ChangeTimestamp};Delta:{Delta};MoneyDigits:{MoneyDigits}")]
    public class ProtoDepositWithdraw : IExtensible, ILoggableProtoObject, IStampable, IProtoMoneyDigits
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"balanceHistoryId")]
        public long BalanceHistoryId { get; set; }

        /// <summary>
        /// GetCreationStamp reads this value as milliseconds, and Log records it through
        /// TimestampProperty.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"changeTimestamp")]
        public long ChangeTimestamp { get; set; }

        /// <summary>
        /// Delta and Balance are required, so a zero value is still written.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"delta")]
        public long Delta { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"balance")]
        public long Balance { get; set; }

        [ProtoMember(5, Name = @"moneyDigits")]
        public uint MoneyDigits
        {
            // An unset MoneyDigits reads as 0, the same as an explicit 0, so
            // ShouldSerializeMoneyDigits is the only way to know whether the scale was sent.
            get => __pbn__MoneyDigits.GetValueOrDefault();
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        [ProtoMember(6, Name = @"externalNote")]
        [DefaultValue("")]
        public string ExternalNote
        {
            // Never returns null: an unset or null note reads as an empty string, and assigning
            // null stops the field being written.
            get => __pbn__ExternalNote ?? "";
            set => __pbn__ExternalNote = value;
        }
        public bool ShouldSerializeExternalNote() => __pbn__ExternalNote != null;
        public void ResetExternalNote() => __pbn__ExternalNote = null;
        private string __pbn__ExternalNote;

        [ProtoMember(7, Name = @"changeBalanceType")]
        public ProtoChangeBalanceType ChangeBalanceType
        {
            // An unset value reads as the enum's zero value, so check
            // ShouldSerializeChangeBalanceType before treating it as a real type.
            get => __pbn__ChangeBalanceType.GetValueOrDefault();
            set => __pbn__ChangeBalanceType = value;
        }
        public bool ShouldSerializeChangeBalanceType() => __pbn__ChangeBalanceType != null;
        public void ResetChangeBalanceType() => __pbn__ChangeBalanceType = null;
        private ProtoChangeBalanceType? __pbn__ChangeBalanceType;

        /// <summary>
        /// Passes ChangeTimestamp to UnixTimeFormatHelper.GetDateTimeFromMilliseconds. The stamp is
        /// worked out on each call, so it follows any later change to ChangeTimestamp.
        /// </summary>
        public System.DateTime GetCreationStamp() => UnixTimeFormatHelper.GetDateTimeFromMilliseconds(ChangeTimestamp);

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(BalanceHistoryId, nameof(BalanceHistoryId))
                .TimestampProperty(ChangeTimestamp, nameof(ChangeTimestamp))
                .Property(Delta, nameof(Delta))
                .Property(Balance, nameof(Balance))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits))
                .Property(ExternalNote, ShouldSerializeExternalNote(), nameof(ExternalNote))
                .Property(ChangeBalanceType, ShouldSerializeChangeBalanceType(), nameof(ChangeBalanceType));
        }
    }
}
