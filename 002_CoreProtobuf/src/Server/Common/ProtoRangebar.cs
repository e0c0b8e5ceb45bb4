/*
 * Describes one range bar with four required members and an optional close. Close uses a nullable
 * backing field, so a forming bar simply never sets it. Log treats OpenTime as a timestamp and the
 * prices as plain numbers.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A range bar: prices are in 1/100000 of a unit, OpenTime in milliseconds since the Unix epoch;
    /// a bar still forming has no close.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("OpenTime:{OpenTime};OpenPrice:{OpenPrice};High:{High};Low:{Low};Close:{Close}")]
    public class ProtoRangebar : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"openTime")]
        public long OpenTime { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"openPrice")]
        public long OpenPrice { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"high")]
        public long High { get; set; }

        [ProtoMember(4, IsRequired = true, Name = @"low")]
        public long Low { get; set; }

        [ProtoMember(5, Name = @"close")]
        public long Close
        {
            // An unset close reads as 0, which cannot be told apart from a close of 0 by value
            // alone. For example, a forming bar returns 0 and ShouldSerializeClose is false; a bar
            // with Close = 0 also returns 0, but the flag is true and tag 5 is written.
            get => __pbn__Close.GetValueOrDefault();
            set => __pbn__Close = value;
        }
        public bool ShouldSerializeClose() => __pbn__Close != null;
        public void ResetClose() => __pbn__Close = null;
        private long? __pbn__Close;

        public void Log(IProtoLogBuilder builder)
        {
            // Close is logged with its set flag, so a forming bar can be told apart from a closed
            // one.
            builder.TimestampProperty(OpenTime, nameof(OpenTime))
                .Property(OpenPrice, nameof(OpenPrice))
                .Property(High, nameof(High))
                .Property(Low, nameof(Low))
                .Property(Close, ShouldSerializeClose(), nameof(Close));
        }
    }
}
