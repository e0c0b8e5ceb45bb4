/*
 * Reports an error about an order or position as a protobuf-net message whose payload type
 * defaults to the order error event. The error code is a required string. The order id, position
 * id and description are optional, each backed by a nullable value, so a missing one reads as 0 or
 * empty and is not written. The payload type is also exposed as a uint through IHasPayloadType,
 * and Log passes each optional field with its presence flag.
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
    [DebuggerDisplay("Description:{Description};ErrorCode:{ErrorCode};OrderId:{OrderId};PositionId:{PositionId}")]
    public class ProtoOrderErrorEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_ORDER_ERROR_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ORDER_ERROR_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// A required string with no empty fallback, so it reads null until it is assigned or read.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"errorCode")]
        public string ErrorCode { get; set; }

        [ProtoMember(3, Name = @"orderId")]
        public long OrderId
        {
            // OrderId and PositionId are independent, so an event may carry either, both or
            // neither. Check ShouldSerializeOrderId and ShouldSerializePositionId rather than
            // comparing with 0.
            get => __pbn__OrderId.GetValueOrDefault();
            set => __pbn__OrderId = value;
        }
        public bool ShouldSerializeOrderId() => __pbn__OrderId != null;
        public void ResetOrderId() => __pbn__OrderId = null;
        private long? __pbn__OrderId;

        [ProtoMember(4, Name = @"positionId")]
        public long PositionId
        {
            get => __pbn__PositionId.GetValueOrDefault();
            set => __pbn__PositionId = value;
        }
        public bool ShouldSerializePositionId() => __pbn__PositionId != null;
        public void ResetPositionId() => __pbn__PositionId = null;
        private long? __pbn__PositionId;

        [ProtoMember(5, Name = @"description")]
        [DefaultValue("")]
        public string Description
        {
            get => __pbn__Description ?? "";
            set => __pbn__Description = value;
        }
        public bool ShouldSerializeDescription() => __pbn__Description != null;
        public void ResetDescription() => __pbn__Description = null;
        private string __pbn__Description;

        /// <summary>
        /// Casts the enum to uint. When PayloadType was never set, this is PROTO_ORDER_ERROR_EVENT
        /// even though the field is not written.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(ErrorCode, nameof(ErrorCode))
                .Property(OrderId, ShouldSerializeOrderId(), nameof(OrderId))
                .Property(PositionId, ShouldSerializePositionId(), nameof(PositionId))
                .Property(Description, ShouldSerializeDescription(), nameof(Description));
        }
    }
}
