/*
 * Holds one offset deal's id, filled volume, execution time and price as required protobuf-net
 * fields, so all four are always written even when 0. It has no payload type of its own. Log
 * writes the time as a timestamp and the other fields as plain values.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A deal that closed (or was closed by) another; FilledVolume is in cents, ExecutionTimestamp
    /// in milliseconds.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("DealId:{DealId};ExecutionPrice:{ExecutionPrice};ExecutionTimestamp:{ExecutionTimestamp};FilledVolume:{FilledVolume}")]
    public class ProtoLightOffsetDeal : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"dealId")]
        public long DealId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"filledVolume")]
        public long FilledVolume { get; set; }

        /// <summary>
        /// Log passes this value to TimestampProperty rather than Property because it is a
        /// millisecond count.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"executionTimestamp")]
        public long ExecutionTimestamp { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"executionPrice")]
        public double ExecutionPrice { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(DealId, nameof(DealId))
                .Property(FilledVolume, nameof(FilledVolume))
                .TimestampProperty(ExecutionTimestamp, nameof(ExecutionTimestamp))
                .Property(ExecutionPrice, nameof(ExecutionPrice));
        }
    }
}
