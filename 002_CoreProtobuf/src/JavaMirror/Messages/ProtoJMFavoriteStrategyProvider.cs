/*
 * One entry in a user's favorite strategy providers. The provider id is always written, and the
 * creation time is optional with a nullable backing value. Log writes the id, then the time
 * through TimestampProperty together with its set flag.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("StrategyProviderId:{StrategyProviderId};UtcCreateTimestamp:{UtcCreateTimestamp}")]
    public class ProtoJMFavoriteStrategyProvider : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is written even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"strategyProviderId")]
        public long StrategyProviderId { get; set; }

        [ProtoMember(2, Name = @"utcCreateTimestamp")]
        public long UtcCreateTimestamp
        {
            get => __pbn__UtcCreateTimestamp.GetValueOrDefault();
            set => __pbn__UtcCreateTimestamp = value;
        }
        public bool ShouldSerializeUtcCreateTimestamp() => __pbn__UtcCreateTimestamp != null;
        public void ResetUtcCreateTimestamp() => __pbn__UtcCreateTimestamp = null;
        /// <summary>
        /// Unset reads as 0. ShouldSerializeUtcCreateTimestamp, which is also passed to the log
        /// builder, separates that from a real time of 0.
        /// </summary>
        private long? __pbn__UtcCreateTimestamp;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(StrategyProviderId, nameof(StrategyProviderId))
                .TimestampProperty(UtcCreateTimestamp, ShouldSerializeUtcCreateTimestamp(), nameof(UtcCreateTimestamp));
        }
    }
}
