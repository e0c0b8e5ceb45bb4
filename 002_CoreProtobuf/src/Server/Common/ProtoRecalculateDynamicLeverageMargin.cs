/*
 * Request and response pair for recalculating margin for a dynamic leverage, identified by the
 * required LeverageId. In each class, PayloadType falls back to that class's request or response
 * code when unset and is written only after an explicit assignment. The request logs the leverage
 * id. The response carries no other fields and does not implement logging.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract]
    public class ProtoRecalculateDynamicLeverageMarginReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;

        /// <summary>
        /// Null keeps the payload code off the wire while the getter still reports the request
        /// code. ResetPayloadType returns the field to this state.
        /// </summary>
        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_RECALCULATE_DYNAMIC_LEVERAGE_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_RECALCULATE_DYNAMIC_LEVERAGE_REQ;
            }

            set { __pbn__PayloadType = value; }
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        /// <summary>
        /// Marked required, so it is written even when 0. A default-constructed request therefore
        /// sends leverage id 0 unless LeverageId is assigned first.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"leverageId")]
        public long LeverageId { get; set; }

        /// <summary>
        /// Reads through the defaulting getter, so an unset payload still yields the request code
        /// as a uint.
        /// </summary>
        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        public void Log(IProtoLogBuilder protoLogger) => protoLogger.Property(LeverageId, nameof(LeverageId));
    }

    [ProtoContract]
    public class ProtoRecalculateDynamicLeverageMarginRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_RECALCULATE_DYNAMIC_LEVERAGE_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_RECALCULATE_DYNAMIC_LEVERAGE_RES;
            }

            set { __pbn__PayloadType = value; }
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }
        
        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }
}
