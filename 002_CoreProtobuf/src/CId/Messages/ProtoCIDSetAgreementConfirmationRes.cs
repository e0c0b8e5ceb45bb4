/*
 * Defines a message whose only field is PayloadType. It carries no result data, and because it
 * does not implement ILoggableProtoObject it has no Log method.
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
    /// Response to ProtoCIDSetAgreementConfirmationReq.
    /// </summary>
    [ProtoContract()]
    public class ProtoCIDSetAgreementConfirmationRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_AGREEMENT_CONFIRMATION_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset field reads as CID_AGREEMENT_CONFIRMATION_RES, so a message received
            // without field 1 still reports its own type.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_AGREEMENT_CONFIRMATION_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        /// <summary>
        /// Clears the field back to unset: the getter keeps returning the default, but
        /// serialization stops writing it.
        /// </summary>
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
