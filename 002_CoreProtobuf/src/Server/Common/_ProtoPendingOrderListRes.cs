/*
 * Three messages: the pending order list response, and the request and response for listing log
 * records. The pending order response carries an optional trader id, a list of orders and a
 * required HasMore flag. The log record request carries a required time range plus an optional
 * OnlyManagerActivity flag and manager id, and the log record response carries the records and a
 * required HasMore. Optional scalars use nullable backing fields with ShouldSerialize and Reset
 * methods, required ones are plain auto-properties, and each class logs itself through an
 * explicitly implemented Log.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("HasMore:{HasMore};Order:{Order};PayloadType:{PayloadType};TraderId:{TraderId}")]
    public class ProtoPendingOrderListRes : global::ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject, Core.Protobuf.Common.IHasPayloadType
    {
        /// <summary>
        /// Keeps fields this contract does not know, read during deserialization, so they are
        /// written back unchanged when the message is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_PENDING_ORDER_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            // Unset reads as PROTO_PENDING_ORDER_LIST_RES; field 1 goes on the wire only after an
            // assignment, even one of that same value.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_PENDING_ORDER_LIST_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [global::ProtoBuf.ProtoMember(2, Name = @"traderId")]
        public long TraderId
        {
            // Unset reads as 0; ShouldSerializeTraderId and the Log call below rely on the
            // nullable field to tell unset from 0.
            get => __pbn__TraderId.GetValueOrDefault();
            set => __pbn__TraderId = value;
        }
        public bool ShouldSerializeTraderId() => __pbn__TraderId != null;
        public void ResetTraderId() => __pbn__TraderId = null;
        private long? __pbn__TraderId;

        /// <summary>
        /// Get-only and created empty, so it is never null and deserialized orders are added to
        /// this list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"order")]
        public global::System.Collections.Generic.List<ProtoOrder> Order { get; } = new global::System.Collections.Generic.List<ProtoOrder>();

        /// <summary>
        /// Required and non-nullable, so field 4 is written even when false, and Log records it
        /// without a set flag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"hasMore", IsRequired = true)]
        public bool HasMore { get; set; }

        void global::Core.Protobuf.Common.ILoggableProtoObject.Log(Core.Protobuf.Common.IProtoLogBuilder builder)
        {
            builder.Property(HasMore, "HasMore")
                .ListProperty(Order, "Order", Core.Protobuf.Common.ListPropertyOptions.None)
                .Property(TraderId, ShouldSerializeTraderId(), "TraderId");
        }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            get
            {
                // Casts the enum value; an unset payload type gives the response's default, so
                // this never depends on ShouldSerializePayloadType.
                return (uint)this.PayloadType;
            }
        }
    }

    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("FromTimestamp:{FromTimestamp};ManagerId:{ManagerId};OnlyManagerActivity:{OnlyManagerActivity};PayloadType:{PayloadType};ToTimestamp:{ToTimestamp}")]
    public class ProtoLogRecordListReq : global::ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject, Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_LOG_RECORD_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_LOG_RECORD_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Both timestamps are required plain longs, so they are always written, as 0 when never
        /// assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"fromTimestamp", IsRequired = true)]
        public long FromTimestamp { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"toTimestamp", IsRequired = true)]
        public long ToTimestamp { get; set; }

        /// <summary>
        /// Optional: unset reads as false and is omitted; ShouldSerializeOnlyManagerActivity is
        /// what separates unset from an explicit false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"onlyManagerActivity")]
        public bool OnlyManagerActivity
        {
            get => __pbn__OnlyManagerActivity.GetValueOrDefault();
            set => __pbn__OnlyManagerActivity = value;
        }
        public bool ShouldSerializeOnlyManagerActivity() => __pbn__OnlyManagerActivity != null;
        public void ResetOnlyManagerActivity() => __pbn__OnlyManagerActivity = null;
        private bool? __pbn__OnlyManagerActivity;

        [global::ProtoBuf.ProtoMember(5, Name = @"managerId")]
        public long ManagerId
        {
            // Unset reads as 0 and is omitted until assigned; ResetManagerId returns it to that
            // unset state.
            get => __pbn__ManagerId.GetValueOrDefault();
            set => __pbn__ManagerId = value;
        }
        public bool ShouldSerializeManagerId() => __pbn__ManagerId != null;
        public void ResetManagerId() => __pbn__ManagerId = null;
        private long? __pbn__ManagerId;

        void global::Core.Protobuf.Common.ILoggableProtoObject.Log(Core.Protobuf.Common.IProtoLogBuilder builder)
        {
            // Logs the optional ManagerId and OnlyManagerActivity with their set flags, and the
            // two required timestamps without one.
            builder.TimestampProperty(FromTimestamp, "FromTimestamp")
                .Property(ManagerId, ShouldSerializeManagerId(), "ManagerId")
                .Property(OnlyManagerActivity, ShouldSerializeOnlyManagerActivity(), "OnlyManagerActivity")
                .TimestampProperty(ToTimestamp,"ToTimestamp");
        }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            get
            {
                return (uint)this.PayloadType;
            }
        }
    }

    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("HasMore:{HasMore};LogRecord:{LogRecord};PayloadType:{PayloadType}")]
    public class ProtoLogRecordListRes : global::ProtoBuf.IExtensible, Core.Protobuf.Common.ILoggableProtoObject, Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_LOG_RECORD_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            // Unset reads as PROTO_LOG_RECORD_LIST_RES; the explicit IHasPayloadType.PayloadType
            // returns this value cast to uint.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_LOG_RECORD_LIST_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Never null; an empty list writes nothing for field 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"logRecord")]
        public global::System.Collections.Generic.List<ProtoLogRecord> LogRecord { get; } = new global::System.Collections.Generic.List<ProtoLogRecord>();

        /// <summary>
        /// Required, so it is written even when false; the numbering differs from
        /// ProtoPendingOrderListRes, where HasMore is field 4 and field 2 is traderId.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"hasMore", IsRequired = true)]
        public bool HasMore { get; set; }

        void global::Core.Protobuf.Common.ILoggableProtoObject.Log(Core.Protobuf.Common.IProtoLogBuilder builder)
        {
            // HasMore needs no set flag because it has no unset state.
            builder.Property(HasMore, "HasMore")
                .ListProperty(LogRecord, "LogRecord", Core.Protobuf.Common.ListPropertyOptions.None);
        }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            get
            {
                return (uint)this.PayloadType;
            }
        }
    }
}
