using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// One time-weighted return point of a strategy: the time in milliseconds and the value in server percent.
    /// </summary>
    [ProtoContract()]
    public class ProtoTWRoi : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"value")]
        public long Value { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Timestamp, nameof(Timestamp))
                .Property(Value, nameof(Value));
        }
    }
}
