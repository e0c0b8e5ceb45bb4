/*
 * Carries a request to remove one stored object, named by its kind and key, with an optional
 * version. Type and Key are required and always written; the payload tag and Version are written
 * only when set. Log passes the presence of Version, so a logged 0 is not mistaken for an absent
 * value.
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
    /// Removes an object; Version is the last version the sender knows.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Key:{Key};Type:{Type};Version:{Version}")]
    public class ProtoHubCloudRemoveReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_HUB_CLOUD_REMOVE_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_HUB_CLOUD_REMOVE_REQ;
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
        /// The nullable backing field records presence. An unset Version reads as 0 and is not
        /// written, while an explicit 0 is written.
        /// </summary>
        [ProtoMember(4, Name = @"version")]
        public long Version
        {
            get => __pbn__Version.GetValueOrDefault();
            set => __pbn__Version = value;
        }
        public bool ShouldSerializeVersion() => __pbn__Version != null;
        public void ResetVersion() => __pbn__Version = null;
        private long? __pbn__Version;

        /// <summary>
        /// Gives routing code the tag as a number even when the tag field itself was absent from
        /// the wire.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Type, nameof(Type))
                .Property(Key, nameof(Key))
                .Property(Version, ShouldSerializeVersion(), nameof(Version));
        }
    }
}
