/*
 * Defines the message that announces one created object. Its Type, Key and Version are required
 * and always written, while Data is an optional byte array. PayloadType falls back to
 * CH_HUB_CLOUD_CREATE_EVENT when unset. Its fields mirror ProtoHubCloudObject plus a payload type,
 * but here Type is required rather than optional.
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
    /// Sent to every session of the cTID when an object is created.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Data:{Data};Key:{Key};Type:{Type};Version:{Version}")]
    public class ProtoHubCloudCreateEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_HUB_CLOUD_CREATE_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_HUB_CLOUD_CREATE_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"type")]
        public ProtoHubCloudObjectType Type { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"key")]
        public string Key { get; set; }

        /// <summary>
        /// Required long, so a Version that was never assigned is still sent, as 0.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"version")]
        public long Version { get; set; }

        [ProtoMember(5, Name = @"data")]
        public byte[] Data
        {
            // No fallback: an unset Data reads as null, not as an empty array, so callers must
            // test for null.
            get => __pbn__Data;
            set => __pbn__Data = value;
        }
        public bool ShouldSerializeData() => __pbn__Data != null;
        public void ResetData() => __pbn__Data = null;
        private byte[] __pbn__Data;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Data is logged only as its length, under the name DataLength, with 0 when Data is
            // null. For a 2048-byte payload the builder gets 2048, never the bytes themselves.
            builder.Property(Type, nameof(Type))
                .Property(Key, nameof(Key))
                .Property(Version, nameof(Version))
                .Property(Data?.Length ?? 0, ShouldSerializeData(), nameof(Data) + "Length");
        }
    }
}
