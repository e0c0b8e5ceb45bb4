/*
 * Response that carries an account's equity as a scaled integer together with its number of
 * decimal digits. Equity is required. MoneyDigits is optional and falls back to 2, so readers
 * should take the scale from the property rather than assume it. Log passes MoneyDigits together
 * with its presence flag.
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
    /// Response to ProtoJMGetAccountEquityReq. Equity is in units of 10^-MoneyDigits.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Equity:{Equity};MoneyDigits:{MoneyDigits}")]
    public class ProtoJMGetAccountEquityRes : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoMoneyDigits
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_GET_ACCOUNT_EQUITY_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_GET_ACCOUNT_EQUITY_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Example: Equity 123456 with MoneyDigits 2 means 1234.56. With MoneyDigits 3, the same
        /// integer means 123.456.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"equity")]
        public long Equity { get; set; }

        /// <summary>
        /// While unset, the getter returns 2 and the field is not written. A receiver that uses
        /// this class therefore still reads 2 when the sender never assigned a value.
        /// ResetMoneyDigits restores that unset state.
        /// </summary>
        [ProtoMember(3, Name = @"moneyDigits")]
        [DefaultValue(2)]
        public uint MoneyDigits
        {
            get => __pbn__MoneyDigits ?? 2;
            set => __pbn__MoneyDigits = value;
        }
        public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits != null;
        public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
        private uint? __pbn__MoneyDigits;

        /// <summary>
        /// The cast gives the enum's underlying number, the same one the PayloadType getter
        /// reports, default included.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Equity, nameof(Equity))
                .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
        }
    }
}
