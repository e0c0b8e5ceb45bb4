/*
 * Represents one page of log records returned for a list query. The page is a repeated list of
 * ProtoJMLogRecord plus a required HasMore flag that tells whether more records remain. The
 * payload tag defaults to this message's own type, and both the page and the flag go to the log
 * builder.
 */
namespace Core.Protobuf.JavaMirror.Messages;

[global::ProtoBuf.ProtoContract()]
[global::System.Diagnostics.DebuggerDisplay("HasMore:{HasMore};LogRecord:{LogRecord};PayloadType:{PayloadType}")]
public class ProtoJMManagerLogRecordListRes : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.JM_MANAGER_LOG_RECORD_LIST_RES)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MANAGER_LOG_RECORD_LIST_RES;
        set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default;
    private ProtoCHPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Tag 3, though it is declared before tag 2. The wire format follows the tag numbers, not the
    /// declaration order. Being required, false is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"hasMore")]
    public bool HasMore { get; set; }

    /// <summary>
    /// Get-only and created empty, so it is never null. Deserialization adds records into this same
    /// list, and an empty list writes nothing for tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"logRecord")]
    public global::System.Collections.Generic.List<ProtoJMLogRecord> LogRecord { get; } = new global::System.Collections.Generic.List<ProtoJMLogRecord>();

    /// <summary>
    /// Logs the whole list with ListPropertyOptions.None, next to the HasMore flag.
    /// </summary>
    void global::Core.Protobuf.Common.ILoggableProtoObject.Log(global::Core.Protobuf.Common.IProtoLogBuilder builder) => builder
        .Property(HasMore, nameof(HasMore))
        .ListProperty(LogRecord, nameof(LogRecord), global::Core.Protobuf.Common.ListPropertyOptions.None);

    uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
}
