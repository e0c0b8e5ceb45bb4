/*
 * Holds a count and a balance as two required protobuf fields, serialized with protobuf-net and
 * logged in field order through Log.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("Balance:{Balance};Count:{Count}")]
    public class ProtoCHManagerMirroringStats : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Both members are IsRequired, so they are written even when 0. Because of that, Log
        /// passes them with no presence flag.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"count")]
        public long Count { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"balance")]
        public long Balance { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Count, nameof(Count))
                .Property(Balance, nameof(Balance));
        }
    }
}
