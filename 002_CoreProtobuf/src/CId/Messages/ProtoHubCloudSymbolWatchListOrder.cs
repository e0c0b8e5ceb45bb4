/*
 * Describes the display order of a broker's watchlists as an optional broker name and an ordered
 * list of item keys. Both fields are optional. An unset broker name reads as an empty string and
 * is not written, and the key list starts empty and is filled in place.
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
    /// Content of a stored watchlist order object: the keys of the broker's watchlists in display
    /// order.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName}")]
    public class ProtoHubCloudSymbolWatchListOrder : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"brokerName")]
        [DefaultValue("")]
        public string BrokerName
        {
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;
        private string __pbn__BrokerName;

        /// <summary>
        /// Repeated strings keep their order on the wire, and that order carries the display order.
        /// Duplicate keys are not checked here.
        /// </summary>
        [ProtoMember(2, Name = @"itemKey")]
        public List<string> ItemKey { get; } = new List<string>();

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
                .ListProperty(ItemKey, nameof(ItemKey));
        }
    }
}
