/*
 * Attribution request carrying the plant id, the partner's nickname, the invite link and the
 * broker name as optional strings. Each string keeps a null backing field for absence, reads back
 * as an empty string when absent, and is written only when set. Log passes all four with their
 * presence flags, so the log builder learns which ones the sender actually supplied.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Social
{
    /// <summary>
    /// Attributes the signed-in cTID to the partner whose invite link it came through.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};InviteLink:{InviteLink};PartnerNickname:{PartnerNickname};PlantId:{PlantId}")]
    public class ProtoSLAttributeReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// protobuf-net parks unknown fields read from the wire here and writes them back out when
        /// the message is serialized again.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoSocialPayloadType.PROTO_SL_ATTRIBUTE_REQ)]
        public ProtoSocialPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_ATTRIBUTE_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoSocialPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"plantId")]
        [DefaultValue("")]
        public string PlantId
        {
            // An empty plant id and an absent one read the same here; ShouldSerializePlantId is
            // the only way to tell them apart.
            get => __pbn__PlantId ?? "";
            set => __pbn__PlantId = value;
        }
        public bool ShouldSerializePlantId() => __pbn__PlantId != null;
        public void ResetPlantId() => __pbn__PlantId = null;
        private string __pbn__PlantId;

        [ProtoMember(3, Name = @"partnerNickname")]
        [DefaultValue("")]
        public string PartnerNickname
        {
            get => __pbn__PartnerNickname ?? "";
            set => __pbn__PartnerNickname = value;
        }
        public bool ShouldSerializePartnerNickname() => __pbn__PartnerNickname != null;
        public void ResetPartnerNickname() => __pbn__PartnerNickname = null;
        private string __pbn__PartnerNickname;

        [ProtoMember(4, Name = @"inviteLink")]
        [DefaultValue("")]
        public string InviteLink
        {
            // Assigning null through the setter makes the field absent again, the same as calling
            // ResetInviteLink.
            get => __pbn__InviteLink ?? "";
            set => __pbn__InviteLink = value;
        }
        public bool ShouldSerializeInviteLink() => __pbn__InviteLink != null;
        public void ResetInviteLink() => __pbn__InviteLink = null;
        private string __pbn__InviteLink;

        [ProtoMember(5, Name = @"brokerName")]
        [DefaultValue("")]
        public string BrokerName
        {
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;
        private string __pbn__BrokerName;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// The calls follow field numbers 2 to 5. Each passes its ShouldSerialize result, so the
        /// builder receives presence separately from the empty-string fallback.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(PlantId, ShouldSerializePlantId(), nameof(PlantId))
                .Property(PartnerNickname, ShouldSerializePartnerNickname(), nameof(PartnerNickname))
                .Property(InviteLink, ShouldSerializeInviteLink(), nameof(InviteLink))
                .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName));
        }
    }
}
