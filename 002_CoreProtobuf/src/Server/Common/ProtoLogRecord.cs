/*
 * Holds one log entry: a required id and timestamp and an optional message text. The message keeps
 * a nullable backing field, so protobuf-net writes it only when set, and it reads as an empty
 * string when absent. Log writes the timestamp as a timestamp and passes the message's presence
 * flag.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract()]
    [DebuggerDisplay("Id:{Id};Message:{Message};Timestamp:{Timestamp}")]
    public class ProtoLogRecord : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"id")]
        public long Id { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        [ProtoMember(3, Name = @"message")]
        [DefaultValue("")]
        public string Message
        {
            // Assigning null returns the field to absent, so the getter gives "" and field 3 is
            // not written.
            get => __pbn__Message ?? "";
            set => __pbn__Message = value;
        }
        public bool ShouldSerializeMessage() => __pbn__Message != null;
        public void ResetMessage() => __pbn__Message = null;
        private string __pbn__Message;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Id, nameof(Id))
                .TimestampProperty(Timestamp, nameof(Timestamp))
                .Property(Message, ShouldSerializeMessage(), nameof(Message));
        }
    }
}
