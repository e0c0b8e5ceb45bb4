/*
 * Answers the snapshot request with the deal id, the symbol and the depth entries captured for it.
 * Both ids are required and always written, and the serializer fills Entry in place. GetResponse
 * hands back the message itself, so code that unwraps response containers gets this same object.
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
    [DebuggerDisplay("DealId:{DealId};SymbolId:{SymbolId}")]
    public class ProtoTraderGetPriceSnapshotRes : IExtensible, IHasPayloadType, ILoggableProtoObject, IResponseContainer<ProtoTraderGetPriceSnapshotRes>
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_TRADER_PRICE_SNAPSHOT_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_TRADER_PRICE_SNAPSHOT_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        /// <summary>
        /// Null means the type code was never set. ShouldSerializePayloadType then returns false
        /// and the field is left off the wire, while the getter still returns the response code.
        /// </summary>
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"dealId")]
        public long DealId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        [ProtoMember(4, Name = @"entry")]
        public List<ProtoDepthSnapshotEntry> Entry { get; } = new List<ProtoDepthSnapshotEntry>();

        public ProtoTraderGetPriceSnapshotRes GetResponse() => this;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(DealId, nameof(DealId))
                .Property(SymbolId, nameof(SymbolId))
                .ListProperty(Entry, nameof(Entry));
        }
    }
}
