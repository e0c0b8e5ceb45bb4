/*
 * Announces that the trailing stop of a position moved, giving the position, the stop order and
 * the new stop price. All three fields are required and always written, so Log lists them without
 * presence flags. It also implements IProtoPositionChangedEvent, so code written against that
 * interface can take it.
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
    [DebuggerDisplay("OrderId:{OrderId};PositionId:{PositionId};StopPrice:{StopPrice}")]
    public class ProtoTrailingSLChangedEvent : IExtensible, IHasPayloadType, ILoggableProtoObject, IProtoPositionChangedEvent
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_TRAILING_SL_CHANGED_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_TRAILING_SL_CHANGED_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(2, IsRequired = true, Name = @"positionId")]
        public long PositionId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"orderId")]
        public long OrderId { get; set; }

        /// <summary>
        /// Holds the new stop price as a double. Because the field is required, a 0 is still
        /// written.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"stopPrice")]
        public double StopPrice { get; set; }

        /// <summary>
        /// Casts the enum to uint for code that reads type codes generically.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(PositionId, nameof(PositionId))
                .Property(OrderId, nameof(OrderId))
                .Property(StopPrice, nameof(StopPrice));
        }
    }
}
