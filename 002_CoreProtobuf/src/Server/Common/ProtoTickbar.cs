/*
 * Holds one price bar as a protobuf-net contract. The low price is stored in full, and open, high
 * and close are stored as unsigned offsets above it, so every price is at least Low. The period,
 * prices and creation time are required, while volume is optional and kept in a nullable field.
 * Log writes the creation time through TimestampProperty and passes whether Volume was set.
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
    /// A tick bar: Low is the low price and the unsigned Delta* fields are added to it; prices are in
    /// 1/100000 of a unit.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("CreateTimestamp:{CreateTimestamp};DeltaClose:{DeltaClose};DeltaHigh:{DeltaHigh};DeltaOpen:{DeltaOpen};Low:{Low};Period:{Period};Volume:{Volume}")]
    public class ProtoTickbar : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"period")]
        public ProtoTickbarPeriod Period { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"low")]
        public ulong Low { get; set; }

        /// <summary>
        /// Open is Low + DeltaOpen. With Low 112345 and DeltaOpen 20 the open is 112365, or 1.12365
        /// in units. High and close are derived the same way, so DeltaHigh 55 gives a high of
        /// 112400.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"deltaOpen")]
        public ulong DeltaOpen { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"deltaHigh")]
        public ulong DeltaHigh { get; set; }

        [ProtoMember(5, IsRequired = true, Name = @"deltaClose")]
        public ulong DeltaClose { get; set; }

        [ProtoMember(6, IsRequired = true, Name = @"createTimestamp")]
        public long CreateTimestamp { get; set; }

        [ProtoMember(7, Name = @"volume")]
        public long Volume
        {
            // Reads 0 when absent. ShouldSerializeVolume is what tells that apart from a bar whose
            // volume really was zero.
            get => __pbn__Volume.GetValueOrDefault();
            set => __pbn__Volume = value;
        }
        public bool ShouldSerializeVolume() => __pbn__Volume != null;
        public void ResetVolume() => __pbn__Volume = null;
        private long? __pbn__Volume;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Period, nameof(Period))
                .Property(Low, nameof(Low))
                .Property(DeltaOpen, nameof(DeltaOpen))
                .Property(DeltaHigh, nameof(DeltaHigh))
                .Property(DeltaClose, nameof(DeltaClose))
                .TimestampProperty(CreateTimestamp, nameof(CreateTimestamp))
                .Property(Volume, ShouldSerializeVolume(), nameof(Volume));
        }
    }
}
