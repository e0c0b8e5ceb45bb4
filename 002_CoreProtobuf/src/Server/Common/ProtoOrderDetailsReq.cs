/*
 * Request for one order's details, keyed by the required OrderId, with an optional
 * DoNotReturnAction flag. SetId lets code working through IRequestableById fill in the order id
 * without knowing this type. The flag keeps a nullable backing field, so
 * ShouldSerializeDoNotReturnAction can omit tag 3 when it was never set. Log receives the flag
 * together with that presence state.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract]
    [DebuggerDisplay("DoNotReturnAction:{DoNotReturnAction};OrderId:{OrderId};PayloadType:{PayloadType}")]
    public class ProtoOrderDetailsReq : IExtensible, ILoggableProtoObject, IHasPayloadType, IRequestableById<ProtoOrderDetailsReq>
    {
        private IExtension __pbn__extensionData;
        private ProtoCSPayloadType? __pbn__PayloadType;
        /// <summary>
        /// Null means the flag was not set: the getter reads false and tag 3 is skipped. Assigning
        /// false explicitly makes the tag be written with the value false.
        /// </summary>
        private bool? __pbn__DoNotReturnAction;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_ORDER_DETAILS_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_ORDER_DETAILS_REQ;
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

        [ProtoMember(2, Name = @"orderId", IsRequired = true)]
        public long OrderId { get; set; }

        [ProtoMember(3, Name = @"doNotReturnAction")]
        public bool DoNotReturnAction
        {
            get
            {
                return __pbn__DoNotReturnAction ?? false;
            }

            set => __pbn__DoNotReturnAction = value;
        }

        public bool ShouldSerializeDoNotReturnAction()
        {
            return __pbn__DoNotReturnAction != null;
        }

        public void ResetDoNotReturnAction()
        {
            __pbn__DoNotReturnAction = null;
        }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder.Property(DoNotReturnAction, ShouldSerializeDoNotReturnAction(), nameof(DoNotReturnAction))
                .Property(OrderId, nameof(OrderId));
        }

        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Only the id changes. PayloadType and DoNotReturnAction keep whatever they held, so a
        /// reused instance carries its earlier flag into the next request.
        /// </summary>
        public void SetId(long value)
        {
            OrderId = value;
        }
    }
}
