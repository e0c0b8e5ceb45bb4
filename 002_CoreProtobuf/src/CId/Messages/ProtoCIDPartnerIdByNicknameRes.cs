/*
 * Defines a protobuf-net response message to a nickname lookup, carrying an optional partner id
 * and the matching payload type. Both are held in nullable backing fields with ShouldSerialize and
 * Reset methods, so the serializer writes only assigned values. The logging hook includes a
 * presence flag, so a missing partner id stays distinguishable from an empty one.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("PartnerId:{PartnerId};PayloadType:{PayloadType}")]
    public class ProtoCIDPartnerIdByNicknameRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_PARTNER_ID_BY_NICKNAME_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // Falls back to the nickname-lookup response constant when field 1 is absent.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_PARTNER_ID_BY_NICKNAME_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            // Clears the backing field so that field 1 is omitted again on write.
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"partnerId")]
        [DefaultValue("")]
        public string PartnerId
        {
            // An unset id reads as ""; check ShouldSerializePartnerId to know whether one was
            // actually returned.
            get => __pbn__PartnerId ?? "";
            set => __pbn__PartnerId = value;
        }
        
        public bool ShouldSerializePartnerId()
        {
            // True after any assignment, "" included, which is also the condition for writing
            // field 2.
            return __pbn__PartnerId != null;
        }

        public void ResetPartnerId()
        {
            // Returns the field to unset: it is omitted on write and reads as "".
            __pbn__PartnerId = null;
        }

        private string __pbn__PartnerId;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // Logs the id along with whether it was present.
            builder
                .Property(this.PartnerId, this.ShouldSerializePartnerId(), nameof (PartnerId));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Stores unknown fields so that a round trip keeps them.
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
