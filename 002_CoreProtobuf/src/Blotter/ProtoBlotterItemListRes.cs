/*
 * Response holding one page of blotter items and a flag for whether more remain. Items arrive in
 * the repeated Item list, which is created with the object and filled in place by protobuf-net.
 * Each item still carries its payload as bytes, to be read according to its type. HasMore is
 * optional and reads false when unset.
 */
using Core.Protobuf.Common;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Response to ProtoBlotterItemListReq; HasMore is set when older items exist beyond MaxRows.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("HasMore:{HasMore}")]
    public class ProtoBlotterItemListRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_BLOTTER_ITEM_LIST_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_BLOTTER_ITEM_LIST_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"item")]
        public List<ProtoBlotterItem> Item { get; } = new List<ProtoBlotterItem>();

        /// <summary>
        /// An absent flag and an explicit false both read false, and ShouldSerializeHasMore tells
        /// them apart; an empty Item list writes no field at all.
        /// </summary>
        [ProtoMember(3, Name = @"hasMore")]
        public bool HasMore
        {
            get => __pbn__HasMore.GetValueOrDefault();
            set => __pbn__HasMore = value;
        }
        public bool ShouldSerializeHasMore() => __pbn__HasMore != null;
        public void ResetHasMore() => __pbn__HasMore = null;
        private bool? __pbn__HasMore;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The item list goes through the list overload, and HasMore goes with its presence
            // flag.
            builder.ListProperty(Item, nameof(Item))
                .Property(HasMore, ShouldSerializeHasMore(), nameof(HasMore));
        }
    }
}
