/*
 * Defines the create reply: a required Status plus an optional Key and Version, with PayloadType
 * reading as CH_HUB_CLOUD_CREATE_RES when unset. Key and Version sit behind nullable fields, so
 * their ShouldSerialize methods, not their values, tell whether the sender filled them in. Log
 * always records Status and passes each optional member with its set flag.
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
    /// Response to ProtoHubCloudCreateReq: the version the new object got.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Key:{Key};Status:{Status};Version:{Version}")]
    public class ProtoHubCloudCreateRes : IExtensible, IHasPayloadType, ILoggableProtoObject, ICIdCloudProtoResponseObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_HUB_CLOUD_CREATE_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_HUB_CLOUD_CREATE_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so it is written even when it holds the enum's zero value.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"status")]
        public ProtoHubCloudOperationStatus Status { get; set; }

        [ProtoMember(3, Name = @"key")]
        [DefaultValue("")]
        public string Key
        {
            // An unset Key reads as "", the same as an explicitly empty key; only
            // ShouldSerializeKey tells them apart.
            get => __pbn__Key ?? "";
            set => __pbn__Key = value;
        }
        public bool ShouldSerializeKey() => __pbn__Key != null;
        public void ResetKey() => __pbn__Key = null;
        private string __pbn__Key;

        [ProtoMember(4, Name = @"version")]
        public long Version
        {
            // An unset Version reads as 0. A reply carrying Version = 0 and one without field 4
            // look the same here, but ShouldSerializeVersion is true only for the first.
            get => __pbn__Version.GetValueOrDefault();
            set => __pbn__Version = value;
        }
        public bool ShouldSerializeVersion() => __pbn__Version != null;
        public void ResetVersion() => __pbn__Version = null;
        private long? __pbn__Version;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Status, nameof(Status))
                .Property(Key, ShouldSerializeKey(), nameof(Key))
                .Property(Version, ShouldSerializeVersion(), nameof(Version));
        }
    }
}
