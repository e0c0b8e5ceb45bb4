/*
 * Request and response messages for a per-trader balance history query over a time range. The
 * request carries an optional trader id and two required timestamps. The response carries the
 * trader id, a list of deposit/withdraw records and an optional HasMore flag. Each optional scalar
 * is kept in a nullable backing field, so protobuf-net writes it only once it is set, and each
 * class logs its fields through an IProtoLogBuilder chain.
 */
using Core.Protobuf.Server.Interfaces;

namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoBalanceHistoryListReq : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType, IProtoPerTraderListRequest, IProtoHistoryListReq, Core.Protobuf.Common.ILoggableProtoObject
    {
        /// <summary>
        /// Holds unknown fields met while deserializing, so protobuf-net can write them back out
        /// when the message is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_BALANCE_HISTORY_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // An unset payload type reads as PROTO_BALANCE_HISTORY_LIST_REQ;
            // ShouldSerializePayloadType stays false until a value is assigned, so the field is
            // left off the wire until then.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_BALANCE_HISTORY_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [global::ProtoBuf.ProtoMember(2, Name = @"traderId")]
        public long TraderId
        {
            // Unset reads as 0; the nullable backing field is the only way to tell that from an
            // explicit 0, and protobuf-net writes field 2 only while it is non-null.
            get => __pbn__TraderId.GetValueOrDefault();
            set => __pbn__TraderId = value;
        }
        public bool ShouldSerializeTraderId() => __pbn__TraderId != null;
        public void ResetTraderId() => __pbn__TraderId = null;
        private long? __pbn__TraderId;

        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it is 0, unlike the optional
        /// fields that rely on ShouldSerialize.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"fromTimestamp", IsRequired = true)]
        public long FromTimestamp { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"toTimestamp", IsRequired = true)]
        public long ToTimestamp { get; set; }

        uint Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            // Casts the enum to uint; an unset type yields this request's default payload type.
            get { return (uint)this.PayloadType; }
        }

        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            protoLogger.TimestampProperty(FromTimestamp, "FromTimestamp")
            .TimestampProperty(ToTimestamp, "ToTimestamp")
            .Property(this.TraderId, ShouldSerializeTraderId(), "TraderId");
        }
    }

    [global::ProtoBuf.ProtoContract()]
    public class ProtoBalanceHistoryListRes : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType, Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_BALANCE_HISTORY_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_BALANCE_HISTORY_LIST_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [global::ProtoBuf.ProtoMember(2, Name = @"traderId")]
        public long TraderId
        {
            get => __pbn__TraderId.GetValueOrDefault();
            set => __pbn__TraderId = value;
        }
        public bool ShouldSerializeTraderId() => __pbn__TraderId != null;
        public void ResetTraderId() => __pbn__TraderId = null;
        private long? __pbn__TraderId;

        /// <summary>
        /// Get-only and created empty, so the list is never null; an empty list puts nothing for
        /// field 3 on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"depositWithdraw")]
        public global::System.Collections.Generic.List<ProtoDepositWithdraw> DepositWithdraw { get; } = new global::System.Collections.Generic.List<ProtoDepositWithdraw>();

        [global::ProtoBuf.ProtoMember(4, Name = @"hasMore")]
        public bool HasMore
        {
            // Unlike the required HasMore of ProtoPendingOrderListRes, this one is optional: unset
            // reads as false and is not written.
            get => __pbn__HasMore.GetValueOrDefault();
            set => __pbn__HasMore = value;
        }
        public bool ShouldSerializeHasMore() => __pbn__HasMore != null;
        public void ResetHasMore() => __pbn__HasMore = null;
        private bool? __pbn__HasMore;

        uint Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            get { return (uint)this.PayloadType; }
        }

        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            protoLogger.Property(this.HasMore, ShouldSerializeHasMore(), "HasMore")
            .Property(this.TraderId, ShouldSerializeTraderId(), "TraderId")
            .ListProperty(DepositWithdraw, "DepositWithdraw", Core.Protobuf.Common.ListPropertyOptions.None);
        }
    }
}
