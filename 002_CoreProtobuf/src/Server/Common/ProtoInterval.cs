/*
 * Holds one weekly schedule interval as two required int offsets, which protobuf-net always
 * writes, and Log prints both offsets.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// One weekly trading interval of a symbol's schedule, in seconds from Sunday 00:00 UTC; the end is
    /// exclusive.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("EndSecond:{EndSecond};StartSecond:{StartSecond}")]
    public class ProtoInterval : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Example: Monday 01:00 to 02:00 UTC is StartSecond 90000 (86400 + 3600) and EndSecond
        /// 93600. A second equal to EndSecond lies outside the interval.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"startSecond")]
        public int StartSecond { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"endSecond")]
        public int EndSecond { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(StartSecond, nameof(StartSecond))
                .Property(EndSecond, nameof(EndSecond));
        }
    }
}
