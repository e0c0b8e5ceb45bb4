/*
 * A margin call record for one account that is nested inside other messages. It has no payload
 * type of its own. Account id, threshold and call type are always written. The timestamp is
 * optional, and Log reports the fields it covers through the shared log builder.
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
    [DebuggerDisplay("CtidTraderAccountId:{CtidTraderAccountId};MarginLevelThreshold:{MarginLevelThreshold};UtcLastUpdateTimestamp:{UtcLastUpdateTimestamp}")]
    public class ProtoCHMarginCall : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Unmapped fields read from the wire are kept here and re-emitted when the record is
        /// serialized.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Because the field is required, it is written even when its value is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"marginLevelThreshold")]
        public uint MarginLevelThreshold { get; set; }

        [ProtoMember(3, Name = @"utcLastUpdateTimestamp")]
        public long UtcLastUpdateTimestamp
        {
            // Returns 0 while unset. Use ShouldSerializeUtcLastUpdateTimestamp to tell a missing
            // field apart from a real 0.
            get => __pbn__UtcLastUpdateTimestamp.GetValueOrDefault();
            set => __pbn__UtcLastUpdateTimestamp = value;
        }
        public bool ShouldSerializeUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp != null;
        public void ResetUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp = null;
        private long? __pbn__UtcLastUpdateTimestamp;

        /// <summary>The notification type of this margin call level (61, 62 or 63).</summary>
        [ProtoMember(4, IsRequired = true, Name = @"marginCallType")]
        public int MarginCallType { get; set; }

        /// <summary>
        /// The timestamp is passed with its presence flag, so the builder can see whether it was
        /// actually set. The other logged fields are required and take no flag.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(MarginLevelThreshold, nameof(MarginLevelThreshold))
                .TimestampProperty(UtcLastUpdateTimestamp, ShouldSerializeUtcLastUpdateTimestamp(), nameof(UtcLastUpdateTimestamp));
        }
    }
}
