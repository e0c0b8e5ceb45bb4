/*
 * Carries one renko bid: a required timestamp and a required price. The class has no payload type,
 * and Log formats the timestamp apart from the price.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract()]
    [DebuggerDisplay("Price:{Price};Timestamp:{Timestamp}")]
    public class ProtoRenkoBid : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"price")]
        public long Price { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // Timestamp goes through TimestampProperty, while Price goes through plain Property as
            // a number.
            builder.TimestampProperty(Timestamp, nameof(Timestamp))
                .Property(Price, nameof(Price));
        }
    }
}
