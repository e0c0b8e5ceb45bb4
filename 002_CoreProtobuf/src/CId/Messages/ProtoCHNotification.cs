/*
 * A notification record for one account, nested in other messages. The id and account id are
 * required. The message text, timestamp and the e-mail and push flags are optional, each with a
 * nullable backing field and a ShouldSerialize method. Log passes those presence flags, so the
 * builder knows which optional values were actually set and is not misled by their defaults.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("CtidTraderAccountId:{CtidTraderAccountId};Id:{Id};Message:{Message};UtcLastUpdateTimestamp:{UtcLastUpdateTimestamp}")]
    public class ProtoCHNotification : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps unknown wire fields so they survive a read and rewrite of the record.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is written even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"id")]
        public long Id { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        [ProtoMember(3, Name = @"message")]
        [DefaultValue("")]
        public string Message
        {
            // An unset message reads as "". Setting "" makes ShouldSerializeMessage true and
            // writes an empty field 3. Setting null acts like ResetMessage and omits the field.
            get => __pbn__Message ?? "";
            set => __pbn__Message = value;
        }
        public bool ShouldSerializeMessage() => __pbn__Message != null;
        public void ResetMessage() => __pbn__Message = null;
        private string __pbn__Message;

        [ProtoMember(4, Name = @"utcLastUpdateTimestamp")]
        public long UtcLastUpdateTimestamp
        {
            // Returns 0 when unset. The matching ShouldSerialize method tells a missing timestamp
            // from a real 0.
            get => __pbn__UtcLastUpdateTimestamp.GetValueOrDefault();
            set => __pbn__UtcLastUpdateTimestamp = value;
        }
        public bool ShouldSerializeUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp != null;
        public void ResetUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp = null;
        private long? __pbn__UtcLastUpdateTimestamp;

        /// <summary>
        /// Whether the alert is sent by e-mail.
        /// </summary>
        [ProtoMember(5, Name = @"sendEmail")]
        public bool SendEmail
        {
            // Reads false when unset. An explicit false is still written, because the backing
            // field is then non-null.
            get => __pbn__SendEmail.GetValueOrDefault();
            set => __pbn__SendEmail = value;
        }
        public bool ShouldSerializeSendEmail() => __pbn__SendEmail != null;
        public void ResetSendEmail() => __pbn__SendEmail = null;
        private bool? __pbn__SendEmail;

        /// <summary>
        /// Whether the alert is sent as a push notification.
        /// </summary>
        [ProtoMember(6, Name = @"sendPush")]
        public bool SendPush
        {
            // Same rule as SendEmail: false when unset, and written only after an assignment.
            get => __pbn__SendPush.GetValueOrDefault();
            set => __pbn__SendPush = value;
        }
        public bool ShouldSerializeSendPush() => __pbn__SendPush != null;
        public void ResetSendPush() => __pbn__SendPush = null;
        private bool? __pbn__SendPush;

        /// <summary>
        /// Every optional field is passed together with its ShouldSerialize result. For example, an
        /// unset SendPush is logged with false as its flag, not as a value the sender chose.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Id, nameof(Id))
                .Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(Message, ShouldSerializeMessage(), nameof(Message))
                .TimestampProperty(UtcLastUpdateTimestamp, ShouldSerializeUtcLastUpdateTimestamp(), nameof(UtcLastUpdateTimestamp))
                .Property(SendEmail, ShouldSerializeSendEmail(), nameof(SendEmail))
                .Property(SendPush, ShouldSerializeSendPush(), nameof(SendPush));
        }
    }
}
