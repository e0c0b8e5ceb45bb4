/*
 * Holds one leverage tier as a protobuf-net message with two required fields, both written even
 * when they are 0, and logs them in wire order.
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
    /// Up to Volume (in cents of USD), Leverage applies.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Leverage:{Leverage};Volume:{Volume}")]
    public class ProtoDynamicLeverageTier : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps unknown wire fields so they survive a read and a re-write.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Volume is in cents of USD: 10000000 means 100000.00 USD, and up to that amount the
        /// tier's Leverage applies.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"volume")]
        public long Volume { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"leverage")]
        public int Leverage { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Volume, nameof(Volume))
                .Property(Leverage, nameof(Leverage));
        }
    }
}
