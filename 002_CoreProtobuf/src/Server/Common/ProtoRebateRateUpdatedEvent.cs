/*
 * Reports a rebate rate change for one trader. The trader id and the rate are both required, and
 * the payload type falls back to PROTO_REBATE_RATE_UPDATED_EVENT.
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
    [DebuggerDisplay("RebateRate:{RebateRate};TraderId:{TraderId}")]
    public class ProtoRebateRateUpdatedEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_REBATE_RATE_UPDATED_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_REBATE_RATE_UPDATED_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so the id is written even when it is 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"traderId")]
        public long TraderId { get; set; }

        /// <summary>
        /// Required and stored as an int, so a rate of 0 is still written on the wire.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"rebateRate")]
        public int RebateRate { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Only the trader id and the rate are logged; the payload type is left out.
            builder.Property(TraderId, nameof(TraderId))
                .Property(RebateRate, nameof(RebateRate));
        }
    }
}
