using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A trading account. Money fields are scaled by MoneyDigits.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AccountType:{AccountType};Balance:{Balance};BrokerName:{BrokerName};Login:{Login};MoneyDigits:{MoneyDigits};TraderId:{TraderId}")]
    public class ProtoTrader : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"traderId")]
        public long TraderId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"login")]
        public long Login { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"balance")]
        public long Balance { get; set; }

        [ProtoMember(4, Name = @"moneyDigits")]
        public uint MoneyDigits
        {
            get => __pbn__MoneyDigits.GetValueOrDefault();
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        [ProtoMember(5, Name = @"accountType")]
        public ProtoAccountType AccountType { get; set; }

        [ProtoMember(6, Name = @"brokerName")]
        [DefaultValue("")]
        public string BrokerName
        {
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;
        private string __pbn__BrokerName;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(TraderId, nameof(TraderId))
                .Property(Login, nameof(Login))
                .Property(Balance, nameof(Balance))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits))
                .Property(AccountType, nameof(AccountType))
                .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName));
        }
    }
}
