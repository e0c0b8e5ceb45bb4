/*
 * Ping request with no content besides its payload type. An instance whose payload type was never
 * assigned serializes with no fields written.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common; 

using global::System;
using global::System.ComponentModel;

[ProtoContract]
public class ProtoProxyPingReq : global::ProtoBuf.IExtensible, IHasPayloadType
{
    /// <summary>
    /// Unknown fields read from the wire are stored here by protobuf-net, so they stay with the
    /// object.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_PROXY_PING_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_PROXY_PING_REQ;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Gives the same number as the getter's fallback when PayloadType is unset.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
