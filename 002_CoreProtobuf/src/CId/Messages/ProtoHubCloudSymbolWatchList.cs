/*
 * Describes one watchlist as a nested message: a required numeric id and name, an ordered list of
 * ProtoHubCloudSymbolWatchListItem entries and an optional broker name. It does not implement
 * IHasPayloadType, unlike the request, response and event messages, so it carries no payload tag
 * of its own.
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
    /// Content of a stored watchlist object (the Data of a ProtoHubCloudObject of type Watchlist).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};Name:{Name};SymbolWatchListId:{SymbolWatchListId}")]
    public class ProtoHubCloudSymbolWatchList : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"symbolWatchListId")]
        public long SymbolWatchListId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"name")]
        public string Name { get; set; }

        [ProtoMember(3, Name = @"symbolWatchListItem")]
        public List<ProtoHubCloudSymbolWatchListItem> SymbolWatchListItem { get; } = new List<ProtoHubCloudSymbolWatchListItem>();

        [ProtoMember(4, Name = @"brokerName")]
        [DefaultValue("")]
        public string BrokerName
        {
            // An unset broker name reads as an empty string but is not written. Assigning "" marks
            // it as set, so it is then written as an empty string.
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;
        private string __pbn__BrokerName;

        public void Log(IProtoLogBuilder builder)
        {
            // The ShouldSerializeBrokerName flag lets the log show an unset broker name as
            // unspecified rather than as an empty value.
            builder.Property(SymbolWatchListId, nameof(SymbolWatchListId))
                .Property(Name, nameof(Name))
                .ListProperty(SymbolWatchListItem, nameof(SymbolWatchListItem))
                .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName));
        }
    }
}
