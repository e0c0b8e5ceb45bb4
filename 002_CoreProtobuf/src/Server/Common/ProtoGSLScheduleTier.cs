/*
 * Holds one tier of a schedule, an int start time and a long multiplier, both required and always
 * written, zero included.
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
    /// From StartTime on, the guaranteed stop loss costs Multiplier (in cents) times the base.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Multiplier:{Multiplier};StartTime:{StartTime}")]
    public class ProtoGSLScheduleTier : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// StartTime is an int while Multiplier is a long. Log writes both as plain properties
        /// rather than through TimestampProperty, so the log shows the raw numbers.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"startTime")]
        public int StartTime { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"multiplier")]
        public long Multiplier { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(StartTime, nameof(StartTime))
                .Property(Multiplier, nameof(Multiplier));
        }
    }
}
