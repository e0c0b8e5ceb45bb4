/*
 * Request for a list of orders between two optional timestamps. Both bounds use nullable backing
 * fields, so protobuf-net writes a bound only when it was assigned, and reading an unassigned
 * bound yields 0. Log passes each bound with its set flag to TimestampProperty.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common; 

using global::System;
using global::System.ComponentModel;
using global::System.Diagnostics;

[ProtoContract]
[DebuggerDisplay("FromTimestamp:{FromTimestamp};PayloadType:{PayloadType};ToTimestamp:{ToTimestamp}")]
public class ProtoOrderListReq : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_ORDER_LIST_REQ)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ORDER_LIST_REQ;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>Gets or sets the from timestamp.</summary>
    [ProtoMember(2, Name = @"fromTimestamp")]
    public long FromTimestamp
    {
        // Example: a new request reports FromTimestamp 0 with ShouldSerializeFromTimestamp false.
        // After FromTimestamp = 0 the value is still 0, but the flag is true and tag 2 is sent.
        get => __pbn__FromTimestamp ?? default;
        set => __pbn__FromTimestamp = value;
    }

    public bool ShouldSerializeFromTimestamp() => __pbn__FromTimestamp != null;
    public void ResetFromTimestamp() => __pbn__FromTimestamp = null;
    private long? __pbn__FromTimestamp;

    /// <summary>Gets or sets the to timestamp.</summary>
    [ProtoMember(3, Name = @"toTimestamp")]
    public long ToTimestamp
    {
        // Independent of FromTimestamp: setting one bound leaves the other unset and unsent.
        get => __pbn__ToTimestamp ?? default;
        set => __pbn__ToTimestamp = value;
    }

    /// <summary>
    /// ResetToTimestamp returns the bound to unset. That differs from assigning 0, because an
    /// assigned 0 is still written.
    /// </summary>
    public bool ShouldSerializeToTimestamp() => __pbn__ToTimestamp != null;
    public void ResetToTimestamp() => __pbn__ToTimestamp = null;
    private long? __pbn__ToTimestamp;

    void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
        builder.TimestampProperty(FromTimestamp, ShouldSerializeFromTimestamp(), nameof(FromTimestamp))
            .TimestampProperty(ToTimestamp, ShouldSerializeToTimestamp(), nameof(ToTimestamp));

    /// <summary>
    /// Explicit interface member: the uint form is seen only through IHasPayloadType, while the
    /// class itself exposes the enum.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
