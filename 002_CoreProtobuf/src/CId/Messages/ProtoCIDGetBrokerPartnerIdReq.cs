/*
 * Defines a protobuf-net request message asking for the broker partner id of one trader account,
 * identified by a required 64-bit id. Like the sibling messages, it keeps payload type presence in
 * a nullable field and exposes that type as a numeric code.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("CtidTraderAccountId:{CtidTraderAccountId};PayloadType:{PayloadType}")]
    public class ProtoCIDGetBrokerPartnerIdReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_BROKER_PARTNER_ID_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Returns the partner-id request constant whenever field 1 was never set.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_BROKER_PARTNER_ID_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            // The serializer writes field 1 only when this returns true, that is, after an
            // explicit set.
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// A value type with no presence tracking: an unassigned id is 0, and being marked
        /// required, it is still written as 0.
        /// </summary>
        [ProtoMember(2, Name = @"ctidTraderAccountId", IsRequired = true)]
        public long CtidTraderAccountId { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The account id is logged in plain form through Property.
            builder.Property(this.CtidTraderAccountId, nameof (CtidTraderAccountId));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Unrecognised fields are stored here and survive a decode and re-encode.
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
