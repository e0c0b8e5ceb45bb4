/*
 * Pairs a server setting type with its value, held as a string. Both are required, and the class
 * has no payload type.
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
    [DebuggerDisplay("Type:{Type};Value:{Value}")]
    public class ProtoServerSetting : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so even the enum's zero member is written.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"type")]
        public ProtoServerSettingType Type { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"value")]
        public string Value { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // Both members are logged unconditionally, because required members have no set flag.
            builder.Property(Type, nameof(Type))
                .Property(Value, nameof(Value));
        }
    }
}
