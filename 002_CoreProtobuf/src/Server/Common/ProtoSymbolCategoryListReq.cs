/*
 * Request for the symbol category list that carries only its payload type, which reads as the
 * list-request value until set and goes on the wire only once set explicitly.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

using global::System;
using global::System.ComponentModel;

/// <summary>
/// Request for the symbol category list. It has no fields besides the type tag.
/// </summary>
[ProtoContract]
public class ProtoSymbolCategoryListReq : global::ProtoBuf.IExtensible, IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_SYMBOL_CATEGORY_LIST_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SYMBOL_CATEGORY_LIST_REQ;
        set => __pbn__PayloadType = value;
    }

    /// <summary>
    /// protobuf-net checks this before writing field 1, so a type that was never set is left out
    /// and still reads as the default.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Gives the enum as its raw number, so generic payload dispatch sees the request value even
    /// when nothing was set.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
