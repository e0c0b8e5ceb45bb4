/*
 * Represents a query for a page of log records. Every filter is optional: a time range, the id of
 * the last record already seen, and a limit. Each filter keeps a nullable backing field, so
 * protobuf-net writes only the filters the caller actually set, and the receiver can tell "not
 * given" from 0. Logging passes presence flags for the id and the limit, while the timestamps are
 * logged as plain values.
 */
namespace Core.Protobuf.JavaMirror.Messages;

[global::ProtoBuf.ProtoContract()]
public class ProtoJMManagerLogRecordListReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType, global::Core.Protobuf.Common.ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.JM_MANAGER_LOG_RECORD_LIST_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        // Unset falls back to JM_MANAGER_LOG_RECORD_LIST_REQ, the tag this message is dispatched
        // on.
        get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MANAGER_LOG_RECORD_LIST_REQ;
        set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default;
    private ProtoCHPayloadType? __pbn__PayloadType;

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fromTimestamp")]
    public long FromTimestamp
    {
        // Reads 0 when unset. Setting it to 0 explicitly still makes ShouldSerializeFromTimestamp
        // true, so an explicit 0 is written.
        get => __pbn__FromTimestamp.GetValueOrDefault();
        set => __pbn__FromTimestamp = value;
    }
    public bool ShouldSerializeFromTimestamp() => __pbn__FromTimestamp != null;
    public void ResetFromTimestamp() => __pbn__FromTimestamp = default;
    private long? __pbn__FromTimestamp;

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"toTimestamp")]
    public long ToTimestamp
    {
        get => __pbn__ToTimestamp.GetValueOrDefault();
        set => __pbn__ToTimestamp = value;
    }
    public bool ShouldSerializeToTimestamp() => __pbn__ToTimestamp != null;
    public void ResetToTimestamp() => __pbn__ToTimestamp = default;
    private long? __pbn__ToTimestamp;

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"lastLogRecordId")]
    public long LastLogRecordId
    {
        // Same pattern: after LastLogRecordId = 0, the field is written; after
        // ResetLastLogRecordId, it is omitted and still reads 0.
        get => __pbn__LastLogRecordId.GetValueOrDefault();
        set => __pbn__LastLogRecordId = value;
    }
    public bool ShouldSerializeLastLogRecordId() => __pbn__LastLogRecordId != null;
    public void ResetLastLogRecordId() => __pbn__LastLogRecordId = default;
    private long? __pbn__LastLogRecordId;

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"limit")]
    public int Limit
    {
        // Unset reads 0, and only ShouldSerializeLimit shows whether 0 was sent or the field was
        // simply absent.
        get => __pbn__Limit.GetValueOrDefault();
        set => __pbn__Limit = value;
    }
    public bool ShouldSerializeLimit() => __pbn__Limit != null;
    public void ResetLimit() => __pbn__Limit = default;
    private int? __pbn__Limit;

    uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;

    public void Log(global::Core.Protobuf.Common.IProtoLogBuilder protoLogger)
    {
        // The timestamps are logged without a presence flag, so an unset range reaches the builder
        // as 0. LastLogRecordId and Limit carry their ShouldSerialize result instead.
        protoLogger
            .Property(LastLogRecordId, ShouldSerializeLastLogRecordId(), nameof(LastLogRecordId))
            .Property(Limit, ShouldSerializeLimit(), nameof(Limit))
            .TimestampProperty(FromTimestamp, nameof(FromTimestamp))
            .TimestampProperty(ToTimestamp, nameof(ToTimestamp));
    }
}
