/*
 * Defines one stored object for protobuf-net, and is the element type of
 * ProtoHubCloudGetAllRes.Item. It has a required Key and Version, optional Data bytes and an
 * optional Type. Unlike ProtoHubCloudCreateEvent, Type here is field 4 and optional, and the class
 * has no payload type.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// A stored object: its key, its version (raised by every change) and its serialized content.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Data:{Data};Key:{Key};Type:{Type};Version:{Version}")]
    public class ProtoHubCloudObject : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"key")]
        public string Key { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"version")]
        public long Version { get; set; }

        [ProtoMember(3, Name = @"data")]
        public byte[] Data
        {
            // An unset Data reads as null, not as an empty array; an empty array counts as set and
            // is written.
            get => __pbn__Data;
            set => __pbn__Data = value;
        }
        public bool ShouldSerializeData() => __pbn__Data != null;
        public void ResetData() => __pbn__Data = null;
        private byte[] __pbn__Data;

        [ProtoMember(4, Name = @"type")]
        public ProtoHubCloudObjectType Type
        {
            // Optional here: an unset Type reads as default(ProtoHubCloudObjectType), the enum's
            // zero value, so check ShouldSerializeType before relying on it.
            get => __pbn__Type.GetValueOrDefault();
            set => __pbn__Type = value;
        }
        public bool ShouldSerializeType() => __pbn__Type != null;
        public void ResetType() => __pbn__Type = null;
        private ProtoHubCloudObjectType? __pbn__Type;

        public void Log(IProtoLogBuilder builder)
        {
            // Logs Data only as its length, with 0 when Data is null, and passes Type together
            // with its set flag.
            builder.Property(Key, nameof(Key))
                .Property(Version, nameof(Version))
                .Property(Data?.Length ?? 0, ShouldSerializeData(), nameof(Data) + "Length")
                .Property(Type, ShouldSerializeType(), nameof(Type));
        }
    }
}
