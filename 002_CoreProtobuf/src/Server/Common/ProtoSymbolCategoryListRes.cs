using System.Collections.Generic;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common; 

using global::System;
using global::System.ComponentModel;

/// <summary>
/// Response carrying the symbol categories. The list is get-only, so callers fill it and never replace
/// it.
/// </summary>
[ProtoContract]
public class ProtoSymbolCategoryListRes : global::ProtoBuf.IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_SYMBOL_CATEGORY_LIST_RES)]
    public ProtoCSPayloadType PayloadType
    {
        // Reads as this response's type when no tag was set.
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SYMBOL_CATEGORY_LIST_RES;
        set => __pbn__PayloadType = value;
    }

    /// <summary>
    /// The tag is written only when set explicitly, which keeps the encoded default compact.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>Gets the symbol categories.</summary>
    [ProtoMember(2, Name = @"symbolCategory")]
    public List<ProtoSymbolCategory> SymbolCategory { get; } = new List<ProtoSymbolCategory>();

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>
    /// Logs the category list and leaves out the payload type.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger) =>
        protoLogger.ListProperty(SymbolCategory, nameof(SymbolCategory));
}
