/*
 * Protobuf-net response that carries liquidity feeds in repeated field 2 and a payload type in
 * field 1, which defaults to PROTO_LIQUIDITY_FEED_LIST_RES. The public Log method records only the
 * feed list.
 */
using Core.Protobuf.Common;

using ProtoBuf;

namespace Core.Protobuf.Server.Common;

[global::ProtoBuf.ProtoContract()]
public class ProtoLiquidityFeedListRes : global::ProtoBuf.IExtensible, IHasPayloadType, ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_LIQUIDITY_FEED_LIST_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_LIQUIDITY_FEED_LIST_RES;
        set => __pbn__PayloadType = value;
    }
    private ProtoCSPayloadType? __pbn__PayloadType;
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    /// <summary>
    /// Clears the backing value, so field 1 is again left off the wire and the getter returns the
    /// default.
    /// </summary>
    public void ResetPayloadType() => __pbn__PayloadType = null;

    uint IHasPayloadType.PayloadType => (uint)PayloadType;

    public void Log(IProtoLogBuilder protoLogger)
    {
        protoLogger.ListProperty(Feed, nameof(Feed));
    }

    /// <summary>
    /// Get-only list that starts empty. Incoming items are added to it, so callers fill it instead
    /// of assigning a new list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"feed")]
    public global::System.Collections.Generic.List<ProtoLiquidityFeed> Feed { get; } = [];
}
