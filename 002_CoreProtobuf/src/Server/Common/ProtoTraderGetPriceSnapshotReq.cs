/*
 * Carries a request for the order book recorded at a deal, keyed by one required deal id. The
 * serializer reads PayloadType and DealId, request-by-id code fills the id through SetId, and Log
 * reports only the deal id.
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
    /// Asks for the order book at the time of a deal.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("DealId:{DealId}")]
    public class ProtoTraderGetPriceSnapshotReq : IExtensible, IHasPayloadType, ILoggableProtoObject, IRequestableById<ProtoTraderGetPriceSnapshotReq>
    {
        /// <summary>
        /// Holds fields that this contract does not declare, so they survive a read and re-write.
        /// GetExtensionObject creates this storage only when createIfMissing is true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_TRADER_PRICE_SNAPSHOT_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // An unset type code reads as the snapshot request code, so a new instance already
            // identifies itself.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_TRADER_PRICE_SNAPSHOT_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"dealId")]
        public long DealId { get; set; }

        /// <summary>
        /// Lets generic code that sends requests by id set DealId without knowing this type.
        /// </summary>
        public void SetId(long value) => DealId = value;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(DealId, nameof(DealId));
        }
    }
}
