/*
 * Protobuf-net request that carries a repeated list of asset names in field 2 and a payload type
 * in field 1, which defaults to PROTO_ASSET_BY_NAME_REQ. IHasPayloadType reads the payload type as
 * a uint, and logging records only the names.
 */
using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::System.Diagnostics.DebuggerDisplay("Name:{Name};PayloadType:{PayloadType}")]
[global::ProtoBuf.ProtoContract()]
public class ProtoAssetByNameReq : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_ASSET_BY_NAME_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ASSET_BY_NAME_REQ;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    /// <summary>
    /// Field 1 is written only after an assignment. A fresh instance omits it, so readers fall back
    /// to the default, and ResetPayloadType returns the message to that state.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;

    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        builder.ListProperty(Name, nameof(Name));
    }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    [global::ProtoBuf.ProtoMember(2, Name = @"name")]
    public global::System.Collections.Generic.List<string> Name { get; } = [];
}
