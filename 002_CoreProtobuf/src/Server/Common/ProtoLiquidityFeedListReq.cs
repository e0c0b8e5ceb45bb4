/*
 * Protobuf-net request for the liquidity feed list. Its only member is the payload type in field
 * 1, which reads as PROTO_LIQUIDITY_FEED_LIST_REQ until assigned and is exposed as a uint through
 * IHasPayloadType.
 */
using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
public class ProtoLiquidityFeedListReq : global::ProtoBuf.IExtensible, IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;

    /// <summary>
    /// Returns the stored extension object, first creating it only when createIfMissing is true and
    /// none exists yet.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_LIQUIDITY_FEED_LIST_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_LIQUIDITY_FEED_LIST_REQ;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
