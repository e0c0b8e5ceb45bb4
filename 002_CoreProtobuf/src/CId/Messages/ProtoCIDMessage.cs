/*
 * Chat message record that is embedded in other messages rather than sent alone, so it has no
 * payload type. Required fields are always written. Text and Read track whether they were set
 * through nullable backing fields, and Log forwards that presence to the log builder alongside
 * each value.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// A chat message between the user and his broker.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Attachment:{Attachment};FromBroker:{FromBroker};MessageId:{MessageId};Read:{Read};Text:{Text};UtcCreateTimestamp:{UtcCreateTimestamp}")]
    public class ProtoCIDMessage : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so protobuf-net writes it even when it is zero.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"messageId")]
        public long MessageId { get; set; }

        [ProtoMember(2, Name = @"text")]
        [DefaultValue("")]
        public string Text
        {
            // An unset or reset Text reads as an empty string, so the getter never hands null to
            // callers.
            get => __pbn__Text ?? "";
            set => __pbn__Text = value;
        }
        public bool ShouldSerializeText() => __pbn__Text != null;
        public void ResetText() => __pbn__Text = null;
        private string __pbn__Text;

        /// <summary>
        /// False for a message the trader sent.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"fromBroker")]
        public bool FromBroker { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"utcCreateTimestamp")]
        public long UtcCreateTimestamp { get; set; }

        [ProtoMember(5, Name = @"read")]
        public bool Read
        {
            // An absent Read decodes as false. ShouldSerializeRead still tells an explicit false
            // apart from a missing field.
            get => __pbn__Read.GetValueOrDefault();
            set => __pbn__Read = value;
        }
        public bool ShouldSerializeRead() => __pbn__Read != null;
        public void ResetRead() => __pbn__Read = null;
        private bool? __pbn__Read;

        [ProtoMember(6, Name = @"attachment")]
        public ProtoCIDMessageAttachment Attachment { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // UtcCreateTimestamp goes through TimestampProperty rather than Property, so the
            // builder receives it as a time value. Attachment is passed without a presence flag,
            // unlike Text and Read.
            builder.Property(MessageId, nameof(MessageId))
                .Property(Text, ShouldSerializeText(), nameof(Text))
                .Property(FromBroker, nameof(FromBroker))
                .TimestampProperty(UtcCreateTimestamp, nameof(UtcCreateTimestamp))
                .Property(Read, ShouldSerializeRead(), nameof(Read))
                .Property(Attachment, nameof(Attachment));
        }
    }
}
