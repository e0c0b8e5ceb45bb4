/*
 * Bodiless contract for requesting a one-time auth token. Only the payload type is carried, and it
 * defaults to CID_GET_ONETIME_AUTH_TOKEN_REQ.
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
    /// Request for a token that signs the user in once, e.g. on a web page opened from the app.
    /// </summary>
    [ProtoContract()]
    public class ProtoCIDGetOneTimeAuthTokenReq : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 is optional on the wire, and DefaultValue documents the value the getter falls
        /// back to.
        /// </summary>
        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_ONETIME_AUTH_TOKEN_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_ONETIME_AUTH_TOKEN_REQ;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// The field is written only after an explicit assignment. ResetPayloadType returns it to
        /// the omitted state.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Reports the payload type as a uint through IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
