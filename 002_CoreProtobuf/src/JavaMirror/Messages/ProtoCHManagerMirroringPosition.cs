/*
 * Carries a position id, its trader id and a volume as three required protobuf fields. Log writes
 * all three to a log builder in field-number order.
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
    [DebuggerDisplay("PositionId:{PositionId};TraderId:{TraderId};Volume:{Volume}")]
    public class ProtoCHManagerMirroringPosition : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// All three members are IsRequired, so each one is written on every serialization,
        /// including zeros. Since none has a presence check, Log passes plain values with no flag.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"positionId")]
        public long PositionId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"traderId")]
        public long TraderId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"volume")]
        public long Volume { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(PositionId, nameof(PositionId))
                .Property(TraderId, nameof(TraderId))
                .Property(Volume, nameof(Volume));
        }
    }
}
