/*
 * Response carrying orders and a required HasMore flag for an order manager list request. Order is
 * get-only and starts empty. Log writes HasMore, then the number of orders, then the list itself.
 */
using System.Collections.Generic;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common; 

using global::System;
using global::System.ComponentModel;

[ProtoContract]
public class ProtoOrderManagerListRes : global::ProtoBuf.IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_ORDER_MANAGER_LIST_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ORDER_MANAGER_LIST_RES;
        set => __pbn__PayloadType = value;
    }

    /// <summary>
    /// Reports true only after PayloadType was assigned; ResetPayloadType sets it back to false.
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
    /// Numeric payload type for IHasPayloadType callers; unset yields PROTO_ORDER_MANAGER_LIST_RES.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>
    /// nameof(Order.Count) evaluates to just "Count", so the count appears in the log under that
    /// name rather than a qualified one.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger) => 
        protoLogger.Property(HasMore, nameof(HasMore))
            .Property(Order.Count, nameof(Order.Count))
            .ListProperty(Order, nameof(Order));
}
