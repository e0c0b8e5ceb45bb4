/*
 * A protobuf-net request that carries a payload type and the two required strings BrokerId and
 * ClientId. The class has no other BrokerId or ClientId members, so these auto-properties are what
 * satisfy IElronexRequestWithBrokerId and IElronexRequestWithClientId.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public class ProtoCHElronexGetOneTimeTokenReq : IExtensible, IHasPayloadType, IElronexRequestWithBrokerId, IElronexRequestWithClientId
    {
        /// <summary>
        /// Holds undeclared incoming fields; the store is created only on a call with
        /// createIfMissing true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_ELRONEX_GET_ONE_TIME_TOKEN_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset value reads as CH_ELRONEX_GET_ONE_TIME_TOKEN_REQ but is not written;
            // ResetPayloadType returns the property to that state.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_ELRONEX_GET_ONE_TIME_TOKEN_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// These fields are marked required and have no default or presence flag, so a new instance
        /// holds null until each one is assigned.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"brokerId")]
        public string BrokerId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"clientId")]
        public string ClientId { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
