/*
 * Protobuf-net request for the asset list that has no fields beyond the payload type. The payload
 * type reads as PROTO_ASSET_LIST_REQ until assigned and is exposed to IHasPayloadType as a uint.
 * Unlike the response types, it does not implement ILoggableProtoObject.
 */
using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
public class ProtoAssetListReq : global::ProtoBuf.IExtensible, IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_ASSET_LIST_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ASSET_LIST_REQ;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    /// <summary>
    /// The cast exposes the enum's underlying number, not its name.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
