/*
 * Protobuf-net response that returns the assets matched by name as repeated field 2. Field 1 holds
 * a payload type that reads as PROTO_ASSET_BY_NAME_RES until it is assigned. The class also
 * implements IProtoAssetCollectionResponse, and its explicit Log member records only the asset
 * list.
 */
using System.Collections.Generic;

using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::System.Diagnostics.DebuggerDisplay("Asset:{Asset};PayloadType:{PayloadType}")]
[global::ProtoBuf.ProtoContract()]
public class ProtoAssetByNameRes : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType, IProtoAssetCollectionResponse
{
    /// <summary>
    /// Keeps fields this contract does not declare, so unknown data read from the wire goes along
    /// when the message is written again.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_ASSET_BY_NAME_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ASSET_BY_NAME_RES;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        builder.ListProperty(Asset, nameof(Asset));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>
    /// The list starts empty and has no setter, so callers add to it rather than replace it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"asset")]
    public global::System.Collections.Generic.List<ProtoAsset> Asset { get; } = [];
}
