/*
 * Defines a protobuf-net response message that returns a balance together with a money-digits
 * value. All three scalar fields are nullable underneath, so each has a ShouldSerialize and Reset
 * pair that tracks whether it was set. Each getter returns 0, or the message's own payload type,
 * when the field is unset. Log writes the balance through SecureProperty and the digits through
 * Property, and passes each one's set flag. The class also implements IProtoMoneyDigits.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

#nullable enable

namespace Core.Protobuf.JavaMirror.Messages
{
    [DebuggerDisplay(
        "Balance:{" + nameof(Balance) +
        "};MoneyDigits:{" + nameof(MoneyDigits) +
        "};PayloadType:{" + nameof(PayloadType) + "}")]
    [ProtoContract]
    public class ProtoJMGetStrategyInitialBalanceRes : IExtensible, ILoggableProtoObject, IHasPayloadType, IProtoMoneyDigits
    {
        private IExtension? __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        private long? __pbn__Balance;
        private uint? __pbn__MoneyDigits;

        [DefaultValue(ProtoCHPayloadType.JM_GET_STRATEGY_INITIAL_BALANCE_RES)]
        [ProtoMember(1, Name = "payloadType")]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_STRATEGY_INITIAL_BALANCE_RES;
            set => __pbn__PayloadType = value;
        }

        [ProtoMember(2, Name = "balance")]
        public long Balance
        {
            // Reads 0 when unset. An explicit 0 still makes ShouldSerializeBalance true, so the
            // two cases stay apart on the wire.
            get => __pbn__Balance ?? 0;
            set => __pbn__Balance = value;
        }

        [ProtoMember(3, Name = "moneyDigits")]
        public uint MoneyDigits
        {
            // As with Balance, 0 here can mean either unset or explicitly zero; only
            // ShouldSerializeMoneyDigits tells them apart.
            get => __pbn__MoneyDigits ?? 0;
            set => __pbn__MoneyDigits = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        public bool ShouldSerializeBalance() => __pbn__Balance.HasValue;

        public void ResetBalance() => __pbn__Balance = null;

        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits.HasValue;

        /// <summary>
        /// Clearing the field makes the getter return 0 again and drops field 3 from the next
        /// serialization.
        /// </summary>
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // Balance goes through SecureProperty rather than Property, while the payload type is
            // not logged.
            builder
                .SecureProperty(Balance, ShouldSerializeBalance(), "Balance")
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), "MoneyDigits");
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
