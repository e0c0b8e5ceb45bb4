/*
 * Event message carrying a single required TimeInMillis value next to its payload type. Log
 * records only that value and leaves the payload type out.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common; 

using global::System;
using global::System.ComponentModel;
using global::System.Diagnostics;

[ProtoContract]
[DebuggerDisplay("PayloadType:{PayloadType};TimeInMillis:{TimeInMillis}")]
public class ProtoNewMinuteEvent : global::ProtoBuf.IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>Gets or sets the payload type.</summary>
    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_NEW_MINUTE_EVENT)]
    public ProtoCSPayloadType PayloadType
    {
        // An unset payload type reads as PROTO_NEW_MINUTE_EVENT, yet stays off the wire until
        // assigned.
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_NEW_MINUTE_EVENT;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>Gets or sets the time in millis.</summary>
    [ProtoMember(2, Name = @"timeInMillis", IsRequired = true)]
    public long TimeInMillis { get; set; }

    /// <summary>
    /// Reachable only through ILoggableProtoObject. TimeInMillis is a plain required long, so it
    /// starts at 0 and is always written; an event created without setting it carries 0.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
        builder.Property(TimeInMillis, nameof(TimeInMillis));

    /// <summary>
    /// Explicit interface member returning the enum as uint.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
