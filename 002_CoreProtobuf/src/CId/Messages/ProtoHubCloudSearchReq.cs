/*
 * Carries a search over one object kind together with a list of filters. Type is required. Filter
 * is a repeated field that starts as an empty list, has no setter and is filled in place, and each
 * filter becomes its own field-3 entry on the wire.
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
    /// Request for the stored objects of one kind whose indexes match every filter.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Type:{Type}")]
    public class ProtoHubCloudSearchReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_HUB_CLOUD_SEARCH_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_HUB_CLOUD_SEARCH_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"type")]
        public ProtoHubCloudObjectType Type { get; set; }

        /// <summary>
        /// Read-only, so the list is never null. protobuf-net adds decoded entries to this same
        /// instance, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(3, Name = @"filter")]
        public List<ProtoHubCloudFilter> Filter { get; } = new List<ProtoHubCloudFilter>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Logs the filters with the default list options after the object kind.
            builder.Property(Type, nameof(Type))
                .ListProperty(Filter, nameof(Filter));
        }
    }
}
