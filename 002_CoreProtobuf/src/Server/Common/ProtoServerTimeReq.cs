/*
 * Requests the server time. The class is a file-scoped type with no members besides its payload
 * type, and it has no Log method.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

using global::System.ComponentModel;

/// <summary>
/// Request for the trading server's current time. It has no fields besides the type tag.
/// </summary>
[ProtoContract]
public class ProtoServerTimeReq : global::ProtoBuf.IExtensible, IHasPayloadType
{
    /// <summary>
    /// The global:: prefix makes ProtoBuf resolve to the root namespace even from inside
    /// Core.Protobuf.Server.Common.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_SERVER_TIME_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        // An unset payload type reads as PROTO_SERVER_TIME_REQ without writing tag 1, so an empty
        // request sends no bytes for it.
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SERVER_TIME_REQ;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
