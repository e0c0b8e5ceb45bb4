/*
 * Describes one balance change of a copying account and has no payload type of its own. Balance is
 * always written. Delta, BalanceVersion, Timestamp and MoneyDigits are optional, and each keeps a
 * nullable backing value so unset can be told from zero. Log writes every field, sends Timestamp
 * through TimestampProperty, and passes each optional field's set flag.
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
    /// A balance operation (deposit or withdrawal) of a copy account. Money fields are in units of
    /// 10^-MoneyDigits.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Balance:{Balance};BalanceVersion:{BalanceVersion};Delta:{Delta};MoneyDigits:{MoneyDigits};Timestamp:{Timestamp}")]
    public class ProtoJMDepositWithdraw : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The change applied by this operation. Unset reads as 0, which only ShouldSerializeDelta
        /// can tell apart from an explicit 0.
        /// </summary>
        [ProtoMember(1, Name = @"delta")]
        public long Delta
        {
            get => __pbn__Delta.GetValueOrDefault();
            set => __pbn__Delta = value;
        }
        public bool ShouldSerializeDelta() => __pbn__Delta != null;
        public void ResetDelta() => __pbn__Delta = null;
        private long? __pbn__Delta;

        /// <summary>
        /// Required and always written. With MoneyDigits 2, a Balance of 150075 means 1500.75.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"balance")]
        public long Balance { get; set; }

        /// <summary>
        /// Unset reads as 0, so ShouldSerializeBalanceVersion is the only way to tell a missing
        /// version from version 0.
        /// </summary>
        [ProtoMember(3, Name = @"balanceVersion")]
        public long BalanceVersion
        {
            get => __pbn__BalanceVersion.GetValueOrDefault();
            set => __pbn__BalanceVersion = value;
        }
        public bool ShouldSerializeBalanceVersion() => __pbn__BalanceVersion != null;
        public void ResetBalanceVersion() => __pbn__BalanceVersion = null;
        private long? __pbn__BalanceVersion;

        /// <summary>
        /// Optional, with the same nullable pattern. The getter returns 0 when no time was sent.
        /// </summary>
        [ProtoMember(4, Name = @"timestamp")]
        public long Timestamp
        {
            get => __pbn__Timestamp.GetValueOrDefault();
            set => __pbn__Timestamp = value;
        }
        public bool ShouldSerializeTimestamp() => __pbn__Timestamp != null;
        public void ResetTimestamp() => __pbn__Timestamp = null;
        private long? __pbn__Timestamp;

        [ProtoMember(5, Name = @"moneyDigits")]
        [DefaultValue(2)]
        public uint MoneyDigits
        {
            // Falls back to 2 when unset, matching DefaultValue. With 3 digits, the same Balance
            // of 150075 would mean 150.075.
            get => __pbn__MoneyDigits ?? 2;
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        /// <summary>
        /// Only the required Balance omits a set flag. Timestamp goes through TimestampProperty
        /// rather than Property.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Delta, ShouldSerializeDelta(), nameof(Delta))
                .Property(Balance, nameof(Balance))
                .Property(BalanceVersion, ShouldSerializeBalanceVersion(), nameof(BalanceVersion))
                .TimestampProperty(Timestamp, ShouldSerializeTimestamp(), nameof(Timestamp))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
