/*
 * Response holding a list of orders plus a required HasMore flag. Order is get-only and starts
 * empty. Log records HasMore before the list through the explicit ILoggableProtoObject
 * implementation.
 */
using System.Collections.Generic;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

using global::System;
using global::System.ComponentModel;
using global::System.Diagnostics;

[ProtoContract]
[DebuggerDisplay("HasMore:{HasMore};Order:{Order};PayloadType:{PayloadType}")]
public class ProtoOrderListRes : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_ORDER_LIST_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ORDER_LIST_RES;
        set => __pbn__PayloadType = value;
    }

    /// <summary>
    /// Only an assigned payload type is serialized; otherwise the getter falls back to
    /// PROTO_ORDER_LIST_RES.
    /// </summary>
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>Gets the order.</summary>
    [ProtoMember(2, Name = @"order")]
    public List<ProtoOrder> Order { get; } = new List<ProtoOrder>();

    /// <summary>Gets or sets a value indicating whether there's more data to load.</summary>
    [ProtoMember(3, Name = @"hasMore", IsRequired = true)]
    public bool HasMore { get; set; }

    /// <summary>
    /// Reachable only via ILoggableProtoObject. HasMore needs no set flag because, as a required
    /// bool, it is always written, false included.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
        builder.Property(HasMore, nameof(HasMore))
            .ListProperty(Order, nameof(Order));

    /// <summary>
    /// Numeric payload type for code that handles messages through IHasPayloadType.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
