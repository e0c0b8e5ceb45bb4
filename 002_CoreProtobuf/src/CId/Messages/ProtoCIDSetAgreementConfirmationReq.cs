/*
 * Defines the request message that carries one agreement type, serialized with protobuf-net.
 * PayloadType is optional on the wire but reads as CID_AGREEMENT_CONFIRMATION_REQ when unset. The
 * explicit IHasPayloadType member hands that same value over as a uint, and Log writes only
 * AgreementType.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Records that the user confirmed an agreement.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AgreementType:{AgreementType}")]
    public class ProtoCIDSetAgreementConfirmationReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Holds fields that protobuf-net read but this contract does not declare, so they survive
        /// a read-then-write round trip.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_AGREEMENT_CONFIRMATION_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_AGREEMENT_CONFIRMATION_REQ;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// True only after PayloadType was assigned, even if it was assigned its default value;
        /// protobuf-net then writes field 1, and otherwise leaves it out.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so it is written on every serialization, even when it holds the enum's zero
        /// value.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"agreementType")]
        public ProtoCIDAgreementType AgreementType { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(AgreementType, nameof(AgreementType));
        }
    }
}
