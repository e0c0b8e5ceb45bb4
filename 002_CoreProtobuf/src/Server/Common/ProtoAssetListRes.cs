/*
 * Protobuf-net response that lists assets in repeated field 2, with the payload type in field 1
 * falling back to PROTO_ASSET_LIST_RES when unassigned. Log is public here, so it can be called on
 * the class directly as well as through ILoggableProtoObject, and it records only the asset list.
 */
using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
public class ProtoAssetListRes : global::ProtoBuf.IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_ASSET_LIST_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ASSET_LIST_RES;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    /// <summary>
    /// True only after an assignment, including an assignment of the default value. Protobuf-net
    /// uses it to decide whether field 1 is written.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    public void Log(IProtoLogBuilder protoLogger)
    {
        protoLogger.ListProperty(Asset, nameof(Asset));
    }

    [global::ProtoBuf.ProtoMember(2, Name = @"asset")]
    public global::System.Collections.Generic.List<ProtoAsset> Asset { get; } = [];
}
