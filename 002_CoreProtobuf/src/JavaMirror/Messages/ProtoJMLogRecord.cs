/*
 * Describes a log record with a required id, operation type, trader id, timestamp and message,
 * plus an optional manager id in field 6. Its Log method is public rather than an explicit
 * interface member, so callers can invoke it directly. Through IStampable it exposes a creation
 * time built from the timestamp.
 */
namespace Core.Protobuf.JavaMirror.Messages
{
    using System;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract()]
    public class ProtoJMLogRecord : IExtensible, ILoggableProtoObject, IStampable
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = "logRecordId")]
        public long LogRecordId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = "logRecordOperationType")]
        public ProtoJMLogRecordOperationType LogRecordOperationType { get; set; }

        [ProtoMember(3, IsRequired = true, Name = "traderId")]
        public long TraderId { get; set; }

        [ProtoMember(4, IsRequired = true, Name = "timestamp")]
        public long Timestamp { get; set; }

        [ProtoMember(5, IsRequired = true, Name = "message")]
        public string Message { get; set; }

        /// <summary>
        /// An unset manager id reads as 0 and is not written. ShouldSerializeManagerId tells an
        /// absent id from an explicit 0, and its result is also passed to the log builder.
        /// </summary>
        private long? __pbn__ManagerId;
        [ProtoMember(6, Name = @"managerId", IsRequired = false)]
        public long ManagerId
        {
            get => __pbn__ManagerId ?? default(long);
            set => __pbn__ManagerId = value;
        }
        public bool ShouldSerializeManagerId() => __pbn__ManagerId != null;
        public void ResetManagerId() => __pbn__ManagerId = null;

        public void Log(IProtoLogBuilder protoLogger)
        {
            protoLogger
               .Property(LogRecordId, nameof(LogRecordId))
               .Property(LogRecordOperationType, nameof(LogRecordOperationType))
               .Property(Message, nameof(Message))
               .TimestampProperty(Timestamp, nameof(Timestamp))
               .Property(ManagerId, ShouldSerializeManagerId(), nameof(ManagerId))
               .Property(TraderId, nameof(TraderId))
                ;
        }

        /// <summary>
        /// Passes Timestamp to GetDateTimeFromMilliseconds, so Timestamp must hold milliseconds.
        /// The DateTime is rebuilt on every call, so a later change to Timestamp shows up at once.
        /// </summary>
        public DateTime GetCreationStamp()
        {
            return UnixTimeFormatHelper.GetDateTimeFromMilliseconds(Timestamp);
        }
    }
}
