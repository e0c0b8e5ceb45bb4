/*
 * Asks to stop market-depth quotes for a set of symbols. The symbol ids travel as one packed
 * repeated field, and Log reports them as a list.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract()]
    public class ProtoUnsubscribeDepthQuotesReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_UNSUBSCRIBE_DEPTH_QUOTES_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_UNSUBSCRIBE_DEPTH_QUOTES_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Packed means the ids are written as one length-prefixed block of varints, not one tagged
        /// entry each. The default is an empty array, so an absent field reads as no symbols rather
        /// than null.
        /// </summary>
        [ProtoMember(2, Name = @"symbolId", IsPacked = true)]
        public long[] SymbolId { get; set; } = System.Array.Empty<long>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(SymbolId, nameof(SymbolId));
        }
    }
}
