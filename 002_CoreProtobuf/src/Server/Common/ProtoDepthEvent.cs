/*
 * Reports order-book changes for one symbol. NewQuotes carries added or changed levels as
 * ProtoDepthQuote, and DeletedQuotes carries the ids of removed levels. Log lists the symbol and
 * both collections.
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
    /// Changes of a symbol's order book: new or changed levels and the ids of removed ones.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("SymbolId:{SymbolId}")]
    public class ProtoDepthEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_DEPTH_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            // An unset payload type reads as PROTO_DEPTH_EVENT and is written only after an
            // explicit set.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_DEPTH_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        [ProtoMember(3, Name = @"newQuotes")]
        public List<ProtoDepthQuote> NewQuotes { get; } = new List<ProtoDepthQuote>();

        /// <summary>
        /// Packed encoding writes all the ids as one length-prefixed block. The array starts empty
        /// rather than null and is replaced, not appended to, when it is assigned. The ids are
        /// ulong, like ProtoDepthQuote.Id.
        /// </summary>
        [ProtoMember(4, Name = @"deletedQuotes", IsPacked = true)]
        public ulong[] DeletedQuotes { get; set; } = System.Array.Empty<ulong>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(SymbolId, nameof(SymbolId))
                .ListProperty(NewQuotes, nameof(NewQuotes))
                .ListProperty(DeletedQuotes, nameof(DeletedQuotes));
        }
    }
}
