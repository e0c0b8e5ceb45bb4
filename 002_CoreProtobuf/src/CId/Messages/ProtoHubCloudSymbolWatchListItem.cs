/*
 * Defines a watchlist entry as a pair of required fields, a numeric item id and a symbol name,
 * which are always written. It has no payload tag and is carried inside
 * ProtoHubCloudSymbolWatchList.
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
    /// One symbol of a stored watchlist.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("SymbolName:{SymbolName};SymbolWatchListItemId:{SymbolWatchListItemId}")]
    public class ProtoHubCloudSymbolWatchListItem : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps unknown fields from the wire so that they are written back when the entry is
        /// serialized again.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"symbolWatchListItemId")]
        public long SymbolWatchListItemId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"symbolName")]
        public string SymbolName { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // Logs the id before the name, matching the field numbers.
            builder.Property(SymbolWatchListItemId, nameof(SymbolWatchListItemId))
                .Property(SymbolName, nameof(SymbolName));
        }
    }
}
