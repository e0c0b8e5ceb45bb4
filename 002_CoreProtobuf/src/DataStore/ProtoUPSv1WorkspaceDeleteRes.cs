/*
 * A protobuf-net response with no fields beyond its payload type code, which reads as
 * PROTO_UPS_V1_WORKSPACE_DELETE_RES until set. Unlike the request, it is not an
 * ILoggableProtoObject.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.DataStore
{
    /// <summary>
    /// Response to ProtoUPSv1WorkspaceDeleteReq.
    /// </summary>
    [ProtoContract()]
    public class ProtoUPSv1WorkspaceDeleteRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoDSPayloadType.PROTO_UPS_V1_WORKSPACE_DELETE_RES)]
        public ProtoDSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoDSPayloadType.PROTO_UPS_V1_WORKSPACE_DELETE_RES;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// True only after PayloadType was assigned. A fresh response therefore serializes to zero
        /// bytes, and the receiver's getter still yields the response type.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoDSPayloadType? __pbn__PayloadType;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
