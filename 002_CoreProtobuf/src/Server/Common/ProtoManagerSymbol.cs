/*
 * Describes one symbol as a protobuf-net message: id, name and last update time, all required, so
 * each is always written, even when it holds its default value.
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
    [DebuggerDisplay("Name:{Name};SymbolId:{SymbolId};UtcLastUpdateTimestamp:{UtcLastUpdateTimestamp}")]
    public class ProtoManagerSymbol : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        /// <summary>
        /// Unlike the optional strings elsewhere, Name has no fallback to empty, so it reads null
        /// until it is assigned or read from the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"name")]
        public string Name { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"utcLastUpdateTimestamp")]
        public long UtcLastUpdateTimestamp { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // UtcLastUpdateTimestamp goes through TimestampProperty rather than Property, so the
            // builder receives it as a time value.
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(Name, nameof(Name))
                .TimestampProperty(UtcLastUpdateTimestamp, nameof(UtcLastUpdateTimestamp));
        }
    }
}
