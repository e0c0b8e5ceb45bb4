/*
 * Represents the reply to a log-record-by-id request: a payload type tag plus one required
 * ProtoJMLogRecord. Dispatch reads the tag through IHasPayloadType, and logging hands the whole
 * nested record to the builder.
 */
namespace Core.Protobuf.JavaMirror.Messages;

[global::ProtoBuf.ProtoContract()]
public class ProtoJMManagerLogRecordByIdRes : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType, global::Core.Protobuf.Common.ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.JM_MANAGER_LOG_RECORD_BY_ID_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MANAGER_LOG_RECORD_BY_ID_RES;
        set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default;
    private ProtoCHPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Starts as null despite its non-nullable type. The null-forgiving initializer only silences
    /// the compiler, so the record stays null until it is assigned or filled by deserialization.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"logRecord")]
    public ProtoJMLogRecord LogRecord { get; set; } = null!;

    uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>
    /// Public, so callers can log the message without casting to ILoggableProtoObject.
    /// </summary>
    public void Log(global::Core.Protobuf.Common.IProtoLogBuilder protoLogger) => protoLogger
        .Property(LogRecord, nameof(LogRecord));
}
