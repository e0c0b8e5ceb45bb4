using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// One time-weighted return point of a trader account: the time in milliseconds and the value in server percent.
    /// </summary>
    [ProtoContract()]
    public class ProtoJMTWRoiByTrader : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"traderTimeWeightedRoi")]
        public long TraderTimeWeightedRoi { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Timestamp, nameof(Timestamp))
                .Property(TraderTimeWeightedRoi, nameof(TraderTimeWeightedRoi));
        }
    }
}
