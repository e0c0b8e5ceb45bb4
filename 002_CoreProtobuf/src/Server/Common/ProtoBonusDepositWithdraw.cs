/*
 * A protobuf-net message for one bonus change, with three required fields and an optional
 * MoneyDigits. Through IStampable it turns ChangeTimestamp into a DateTime via
 * UnixTimeFormatHelper.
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
    /// One bonus change of an account. Amounts are scaled by MoneyDigits.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BonusHistoryId:{BonusHistoryId};ChangeTimestamp:{ChangeTimestamp};Delta:{Delta};MoneyDigits:{MoneyDigits}")]
    public class ProtoBonusDepositWithdraw : IExtensible, ILoggableProtoObject, IStampable
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"bonusHistoryId")]
        public long BonusHistoryId { get; set; }

        /// <summary>
        /// Read as milliseconds by GetCreationStamp and logged through TimestampProperty.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"changeTimestamp")]
        public long ChangeTimestamp { get; set; }

        /// <summary>
        /// A signed long, so negative values are stored as given; no sign check is made here.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"delta")]
        public long Delta { get; set; }

        [ProtoMember(4, Name = @"moneyDigits")]
        public uint MoneyDigits
        {
            // Unset reads 0; ShouldSerializeMoneyDigits separates that from an explicit 0.
            get => __pbn__MoneyDigits.GetValueOrDefault();
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        /// <summary>
        /// Depends on ChangeTimestamp alone, passing it to GetDateTimeFromMilliseconds.
        /// </summary>
        public System.DateTime GetCreationStamp() => UnixTimeFormatHelper.GetDateTimeFromMilliseconds(ChangeTimestamp);

        public void Log(IProtoLogBuilder builder)
        {
            // Only MoneyDigits carries a set flag, since the other three are required.
            builder.Property(BonusHistoryId, nameof(BonusHistoryId))
                .TimestampProperty(ChangeTimestamp, nameof(ChangeTimestamp))
                .Property(Delta, nameof(Delta))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
