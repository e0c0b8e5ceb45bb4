/*
 * Replies to a server time request with one required timestamp. The payload type falls back to
 * PROTO_SERVER_TIME_RES, and Log formats the timestamp through TimestampProperty.
 */
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.Server.Common;

using global::System.ComponentModel;

/// <summary>
/// Response carrying the trading server's current time in milliseconds since 1970 (UTC).
/// </summary>
[ProtoContract]
public class ProtoServerTimeRes : global::ProtoBuf.IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_SERVER_TIME_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SERVER_TIME_RES;
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Required, unlike the optional Timestamp in ProtoSpotEvent, so the value is written even when
    /// it is 0.
    /// </summary>
    [ProtoMember(2, Name = @"timestamp", IsRequired = true)]
    public long Timestamp { get; set; }

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>
    /// Only the timestamp is logged; the payload type is left out.
    /// </summary>
    public void Log(IProtoLogBuilder protoLogger) =>
        protoLogger.TimestampProperty(Timestamp, nameof(Timestamp));
}
