/*
 * Request and response for a per-trader bonus history query. The request mirrors the balance
 * history request, with an optional trader id and required from and to timestamps. It adds SetFrom
 * and SetTo, which turn DateTime values into those long timestamps through UnixTimeFormatHelper.
 * The response holds the trader id, the bonus deposit/withdraw records and an optional HasMore
 * flag. It hands its list out through GetItems for callers that work with IChunkyListResponse.
 */
using Core.Protobuf.Server.Interfaces;
using System;

namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoBonusHistoryListReq : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType, IProtoPerTraderListRequest, IProtoHistoryListReq, Core.Protobuf.Common.IRangeable, Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_BONUS_HISTORY_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // Unset reads as PROTO_BONUS_HISTORY_LIST_REQ, which the explicit
            // IHasPayloadType.PayloadType below then returns as a uint.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_BONUS_HISTORY_LIST_REQ;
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
        /// Required, so it is written even as 0; a request built without SetFrom or an explicit
        /// assignment sends 0 here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"fromTimestamp", IsRequired = true)]
        public long FromTimestamp { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"toTimestamp", IsRequired = true)]
        public long ToTimestamp { get; set; }

        uint Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            get { return (uint)this.PayloadType; }
        }

        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            // Logs TraderId together with its set flag, so an unset id and an explicit 0 can be
            // told apart.
            protoLogger.Property(TraderId, ShouldSerializeTraderId(), "TraderId")
                .TimestampProperty(FromTimestamp, "FromTimestamp")
                .TimestampProperty(ToTimestamp, "ToTimestamp");
        }

        /// <summary>
        /// Stores the helper's conversion of value in FromTimestamp; keeping from and to in order
        /// is left to the caller.
        /// </summary>
        public void SetFrom(DateTime value)
        {
            this.FromTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(value);
        }

        /// <summary>
        /// Same conversion as SetFrom, written to ToTimestamp.
        /// </summary>
        public void SetTo(DateTime value)
        {
            this.ToTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(value);
        }
    }

    [global::ProtoBuf.ProtoContract()]
    public class ProtoBonusHistoryListRes : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType, Core.Protobuf.Common.IChunkyListResponse<ProtoBonusDepositWithdraw>, Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_BONUS_HISTORY_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            // Unset reads as PROTO_BONUS_HISTORY_LIST_RES; assigning any value, even this default,
            // makes ShouldSerializePayloadType true and puts field 1 on the wire.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_BONUS_HISTORY_LIST_RES;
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
        /// Created once and never replaced, so deserialized items are appended to this same list
        /// and it is never null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"bonusDepositWithdraw")]
        public global::System.Collections.Generic.List<ProtoBonusDepositWithdraw> BonusDepositWithdraw { get; } = new global::System.Collections.Generic.List<ProtoBonusDepositWithdraw>();

        [global::ProtoBuf.ProtoMember(4, Name = @"hasMore")]
        public bool HasMore
        {
            // Optional: unset reads as false, and field 4 stays off the wire until it is assigned.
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

        /// <summary>
        /// Returns the list itself, not a copy, so items added or removed through the result change
        /// the message.
        /// </summary>
        public System.Collections.Generic.IList<ProtoBonusDepositWithdraw> GetItems()
        {
            return this.BonusDepositWithdraw;
        }

        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            // Logs the record list with ListPropertyOptions.None, the same option the balance
            // history response uses.
            protoLogger
                .Property(TraderId, ShouldSerializeTraderId(), "TraderId")
                .Property(HasMore, ShouldSerializeHasMore(), "HasMore")
                .ListProperty<ProtoBonusDepositWithdraw>(this.BonusDepositWithdraw, "BonusDepositWithdraw", Core.Protobuf.Common.ListPropertyOptions.None);
        }
    }
}
