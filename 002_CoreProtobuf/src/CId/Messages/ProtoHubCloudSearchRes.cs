/*
 * Carries the result of a search: a required status and the matching objects as a repeated field.
 * ResultItem is created empty, has no setter and is filled in place by the deserializer, so a
 * reply with no matches reads as an empty list rather than null. The class implements
 * ICIdCloudProtoResponseObject like the other cloud responses.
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
    /// Response to ProtoHubCloudSearchReq.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Status:{Status}")]
    public class ProtoHubCloudSearchRes : IExtensible, IHasPayloadType, ILoggableProtoObject, ICIdCloudProtoResponseObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_HUB_CLOUD_SEARCH_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_HUB_CLOUD_SEARCH_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so it is always written, even at the enum's zero value.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"status")]
        public ProtoHubCloudOperationStatus Status { get; set; }

        /// <summary>
        /// Each ProtoHubCloudObject is written as its own field-3 entry, and entries keep their
        /// wire order.
        /// </summary>
        [ProtoMember(3, Name = @"resultItem")]
        public List<ProtoHubCloudObject> ResultItem { get; } = new List<ProtoHubCloudObject>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Status, nameof(Status))
                .ListProperty(ResultItem, nameof(ResultItem));
        }
    }
}
