/*
 * Protobuf-net request for the price stream list with no payload beyond field 1, whose getter
 * returns PROTO_PRICE_STREAM_LIST_REQ whenever nothing was assigned. IHasPayloadType reads the
 * same value as a uint.
 */
using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
public class ProtoPriceStreamListReq : global::ProtoBuf.IExtensible, IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_PRICE_STREAM_LIST_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_PRICE_STREAM_LIST_REQ;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    /// <summary>
    /// Decides whether field 1 is written: it is true only once a value has been assigned, even if
    /// that value equals the default.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
