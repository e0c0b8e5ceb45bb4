/*
 * Version request that holds only its payload type. A new instance reports PROTO_VERSION_REQ but
 * writes no fields until PayloadType is assigned.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

using global::System;
using global::System.ComponentModel;

[ProtoContract]
public class ProtoVersionReq : global::ProtoBuf.IExtensible, IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_VERSION_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_VERSION_REQ;
        set => __pbn__PayloadType = value;
    }

    /// <summary>
    /// protobuf-net consults this method by name to decide whether tag 1 is written.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Explicit interface member exposing the enum as uint.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
