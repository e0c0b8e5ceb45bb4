/*
 * Defines a protobuf-net response message that returns an optional partner id string together with
 * the matching payload type. Both the payload type and the partner id use nullable backing fields
 * with ShouldSerialize and Reset methods, so an absent partner id can be told apart from an empty
 * one. The logging hook passes that presence flag through.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("PartnerId:{PartnerId};PayloadType:{PayloadType}")]
    public class ProtoCIDGetBrokerPartnerIdRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_BROKER_PARTNER_ID_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // Falls back to the partner-id response constant when field 1 is absent.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_BROKER_PARTNER_ID_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"partnerId")]
        [DefaultValue("")]
        public string PartnerId
        {
            // Unset reads as "", so callers that need to know whether a partner id was sent must
            // use ShouldSerializePartnerId.
            get => __pbn__PartnerId ?? "";
            set => __pbn__PartnerId = value;
        }
        
        public bool ShouldSerializePartnerId()
        {
            // Returns true for any explicit assignment, "" included, so an empty id that was set
            // is still written.
            return __pbn__PartnerId != null;
        }

        public void ResetPartnerId()
        {
            // Returns the field to the unset state; it is then omitted on write and reads as "".
            __pbn__PartnerId = null;
        }

        private string __pbn__PartnerId;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // Passes the presence flag with the value so the log can show a missing id differently
            // from an empty one.
            builder
                .Property(this.PartnerId, this.ShouldSerializePartnerId(), nameof (PartnerId));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
