using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// One tick: a timestamp and a price (bid or ask, as requested).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Tick:{Tick};Timestamp:{Timestamp}")]
    public class ProtoTickData : IExtensible, ILoggableProtoObject, IStampable, IId, ITickDataInServerFormat
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"tick")]
        public long Tick { get; set; }

        public System.DateTime GetCreationStamp() => UnixTimeFormatHelper.GetDateTimeFromMilliseconds(Timestamp);

        /// <summary>
        /// A tick has no id of its own; its timestamp identifies it within one symbol's stream.
        /// </summary>
        public long GetId() => Timestamp;

        public void Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(Timestamp, nameof(Timestamp))
                .Property(Tick, nameof(Tick));
        }
    }
}
