/*
 * Pairs a broker name with a flag saying whether that broker's messages are shown; it is the entry
 * type of ProtoBlotterFilter.BrokerMessage.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Whether the messages of one broker are shown in the blotter.
    /// </summary>
    [ProtoContract()]
    public class ProtoBlotterFilterBrokerMessage : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"brokerName")]
        public string BrokerName { get; set; }

        /// <summary>
        /// Required, so a false flag is written explicitly rather than left off, and every entry
        /// states its choice.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"isEnabled")]
        public bool IsEnabled { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(BrokerName, nameof(BrokerName))
                .Property(IsEnabled, nameof(IsEnabled));
        }
    }
}
