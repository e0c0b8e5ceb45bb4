/*
 * Answers the deal-window request with one batch of deals. Field 2 repeats the deal entries, field
 * 3 says whether more remain, and GetItems hands the list to IChunkyListResponse callers. Log
 * writes the list and writes HasMore with its presence flag.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// Response to ProtoIntroducingBrokerDealListReq.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("HasMore:{HasMore}")]
    public class ProtoIntroducingBrokerDealListRes : IExtensible, IHasPayloadType, ILoggableProtoObject, IChunkyListResponse<ProtoIntroducingBrokerDeal>
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_INTRODUCING_BROKER_DEAL_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_INTRODUCING_BROKER_DEAL_LIST_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and created empty, so it is never null; deserialisation adds entries to this
        /// same list.
        /// </summary>
        [ProtoMember(2, Name = @"deal")]
        public List<ProtoIntroducingBrokerDeal> Deal { get; } = new List<ProtoIntroducingBrokerDeal>();

        [ProtoMember(3, Name = @"hasMore")]
        public bool HasMore
        {
            // Reads false when field 3 was absent; ShouldSerializeHasMore tells that case apart
            // from an explicit false.
            get => __pbn__HasMore.GetValueOrDefault();
            set => __pbn__HasMore = value;
        }
        public bool ShouldSerializeHasMore() => __pbn__HasMore != null;
        public void ResetHasMore() => __pbn__HasMore = null;
        private bool? __pbn__HasMore;

        /// <summary>
        /// Returns the Deal list itself, not a copy, so changes made through it change the message.
        /// </summary>
        public IList<ProtoIntroducingBrokerDeal> GetItems() => Deal;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(Deal, nameof(Deal))
                .Property(HasMore, ShouldSerializeHasMore(), nameof(HasMore));
        }
    }
}
