/*
 * Holds one bar of price history in a compact form: Low is a signed absolute price, and open,
 * close and high are unsigned distances above it. Every field except Volume is optional and backed
 * by a nullable value whose ShouldSerialize method keeps unset fields off the wire, and Log passes
 * those presence flags. A reader rebuilds the full bar by adding each delta to Low.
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
    /// One bar. Prices are in server quote format: Low is absolute, the others are deltas from Low.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("DeltaClose:{DeltaClose};DeltaHigh:{DeltaHigh};DeltaOpen:{DeltaOpen};Low:{Low};Period:{Period};UtcTimestampInMinutes:{UtcTimestampInMinutes};Volume:{Volume}")]
    public class ProtoTrendbar : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The numbers in ProtoMember are the wire tags. Changing one breaks the reading of data
        /// written with the old tag.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"volume")]
        public long Volume { get; set; }

        [ProtoMember(4, Name = @"period")]
        public ProtoTrendbarPeriod Period
        {
            // An unset period reads as the enum's default zero value, so check
            // ShouldSerializePeriod before relying on it.
            get => __pbn__Period.GetValueOrDefault();
            set => __pbn__Period = value;
        }
        public bool ShouldSerializePeriod() => __pbn__Period != null;
        public void ResetPeriod() => __pbn__Period = null;
        private ProtoTrendbarPeriod? __pbn__Period;

        [ProtoMember(5, Name = @"low")]
        public long Low
        {
            get => __pbn__Low.GetValueOrDefault();
            set => __pbn__Low = value;
        }
        public bool ShouldSerializeLow() => __pbn__Low != null;
        public void ResetLow() => __pbn__Low = null;
        private long? __pbn__Low;

        /// <summary>
        /// Open is Low plus DeltaOpen. For example, Low 112340 with DeltaOpen 25, DeltaClose 40 and
        /// DeltaHigh 60 gives open 112365, close 112380 and high 112400. Because the deltas are
        /// unsigned, they can only place prices at or above Low.
        /// </summary>
        [ProtoMember(6, Name = @"deltaOpen")]
        public ulong DeltaOpen
        {
            get => __pbn__DeltaOpen.GetValueOrDefault();
            set => __pbn__DeltaOpen = value;
        }
        public bool ShouldSerializeDeltaOpen() => __pbn__DeltaOpen != null;
        public void ResetDeltaOpen() => __pbn__DeltaOpen = null;
        private ulong? __pbn__DeltaOpen;

        [ProtoMember(7, Name = @"deltaClose")]
        public ulong DeltaClose
        {
            get => __pbn__DeltaClose.GetValueOrDefault();
            set => __pbn__DeltaClose = value;
        }
        public bool ShouldSerializeDeltaClose() => __pbn__DeltaClose != null;
        public void ResetDeltaClose() => __pbn__DeltaClose = null;
        private ulong? __pbn__DeltaClose;

        [ProtoMember(8, Name = @"deltaHigh")]
        public ulong DeltaHigh
        {
            get => __pbn__DeltaHigh.GetValueOrDefault();
            set => __pbn__DeltaHigh = value;
        }
        public bool ShouldSerializeDeltaHigh() => __pbn__DeltaHigh != null;
        public void ResetDeltaHigh() => __pbn__DeltaHigh = null;
        private ulong? __pbn__DeltaHigh;

        /// <summary>
        /// The bar time is counted in minutes, so multiply by 60,000 to get milliseconds:
        /// 28,000,000 minutes is 1,680,000,000,000 ms. A uint holds up to 4,294,967,295 minutes.
        /// </summary>
        [ProtoMember(9, Name = @"utcTimestampInMinutes")]
        public uint UtcTimestampInMinutes
        {
            get => __pbn__UtcTimestampInMinutes.GetValueOrDefault();
            set => __pbn__UtcTimestampInMinutes = value;
        }
        public bool ShouldSerializeUtcTimestampInMinutes() => __pbn__UtcTimestampInMinutes != null;
        public void ResetUtcTimestampInMinutes() => __pbn__UtcTimestampInMinutes = null;
        private uint? __pbn__UtcTimestampInMinutes;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Volume, nameof(Volume))
                .Property(Period, ShouldSerializePeriod(), nameof(Period))
                .Property(Low, ShouldSerializeLow(), nameof(Low))
                .Property(DeltaOpen, ShouldSerializeDeltaOpen(), nameof(DeltaOpen))
                .Property(DeltaClose, ShouldSerializeDeltaClose(), nameof(DeltaClose))
                .Property(DeltaHigh, ShouldSerializeDeltaHigh(), nameof(DeltaHigh))
                .Property(UtcTimestampInMinutes, ShouldSerializeUtcTimestampInMinutes(), nameof(UtcTimestampInMinutes));
        }
    }
}
