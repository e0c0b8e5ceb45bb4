/*
 * Represents a request for one log record by id, as a protobuf-net contract. It pairs an optional
 * payload type tag, which defaults to this message's own tag, with a required record id. It
 * implements IHasPayloadType for dispatch and ILoggableProtoObject for logging, but only the id is
 * logged.
 */
namespace Core.Protobuf.JavaMirror.Messages;

[global::ProtoBuf.ProtoContract()]
public class ProtoJMManagerLogRecordByIdReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType, global::Core.Protobuf.Common.ILoggableProtoObject
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"payloadType")]
    [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.JM_MANAGER_LOG_RECORD_BY_ID_REQ)]
    public ProtoCHPayloadType PayloadType
    {
        get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_MANAGER_LOG_RECORD_BY_ID_REQ;
        set => __pbn__PayloadType = value;
    }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
    public void ResetPayloadType() => __pbn__PayloadType = default;
    private ProtoCHPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Required, so an id of 0 is still written rather than dropped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"logRecordId")]
    public long LogRecordId { get; set; }

    uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;

    /// <summary>
    /// Implemented publicly rather than explicitly, so it can be called on the class itself and not
    /// only through ILoggableProtoObject.
    /// </summary>
    public void Log(global::Core.Protobuf.Common.IProtoLogBuilder protoLogger) => protoLogger
        .Property(LogRecordId, nameof(LogRecordId));
}
