/*
 * Carries a trader's balance change: the change Type, the scaled Amount, and an optional note and
 * NewWay flag. Log passes each of the two optional values together with whether it was set. That
 * way an empty note or a false flag that was sent stays distinct from one that was left out.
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
    /// A deposit or withdrawal the trader asks for; Amount is scaled by the account's money digits.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Amount:{Amount};ExternalNote:{ExternalNote};NewWay:{NewWay};Type:{Type}")]
    public class ProtoChangeBalanceByTraderReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_CHANGE_BALANCE_BY_TRADER_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CHANGE_BALANCE_BY_TRADER_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"type")]
        public ProtoChangeBalanceType Type { get; set; }

        /// <summary>
        /// Required long. With two money digits, an Amount of 12345 stands for 123.45. Nothing here
        /// limits its sign.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"amount")]
        public long Amount { get; set; }

        [ProtoMember(4, Name = @"externalNote")]
        [DefaultValue("")]
        public string ExternalNote
        {
            // Null means unset. Setting "" keeps __pbn__ExternalNote non-null, so
            // ShouldSerializeExternalNote turns true and the empty note is written, although the
            // getter returns "" either way.
            get => __pbn__ExternalNote ?? "";
            set => __pbn__ExternalNote = value;
        }
        public bool ShouldSerializeExternalNote() => __pbn__ExternalNote != null;
        public void ResetExternalNote() => __pbn__ExternalNote = null;
        private string __pbn__ExternalNote;

        [ProtoMember(5, Name = @"newWay")]
        public bool NewWay
        {
            // Unset reads as false, and ResetNewWay returns the field to that state. Only an
            // assignment, even of false, makes the field written.
            get => __pbn__NewWay.GetValueOrDefault();
            set => __pbn__NewWay = value;
        }
        public bool ShouldSerializeNewWay() => __pbn__NewWay != null;
        public void ResetNewWay() => __pbn__NewWay = null;
        private bool? __pbn__NewWay;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Type, nameof(Type))
                .Property(Amount, nameof(Amount))
                .Property(ExternalNote, ShouldSerializeExternalNote(), nameof(ExternalNote))
                .Property(NewWay, ShouldSerializeNewWay(), nameof(NewWay));
        }
    }
}
