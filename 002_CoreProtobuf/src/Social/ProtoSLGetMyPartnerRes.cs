/*
 * Response message returning the partner's nickname, broker referral link and
 * ProtoSLPartnerSettings. The two strings follow the presence pattern: empty when absent and
 * written only when set. The settings are a nested message that is null when absent. The shape
 * matches ProtoSLAttributeRes, except that field 2 is called Nickname here rather than
 * PartnerNickname.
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
    /// Response to ProtoSLGetMyPartnerReq: the partner's nickname, his broker referral link and his
    /// settings.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BrokerReferralLink:{BrokerReferralLink};Nickname:{Nickname};Settings:{Settings}")]
    public class ProtoSLGetMyPartnerRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoSocialPayloadType.PROTO_SL_GET_MY_PARTNER_RES)]
        public ProtoSocialPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_GET_MY_PARTNER_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoSocialPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"nickname")]
        [DefaultValue("")]
        public string Nickname
        {
            // Absent reads as an empty string; check ShouldSerializeNickname when an explicitly
            // empty nickname must differ from none.
            get => __pbn__Nickname ?? "";
            set => __pbn__Nickname = value;
        }
        public bool ShouldSerializeNickname() => __pbn__Nickname != null;
        public void ResetNickname() => __pbn__Nickname = null;
        private string __pbn__Nickname;

        [ProtoMember(3, Name = @"brokerReferralLink")]
        [DefaultValue("")]
        public string BrokerReferralLink
        {
            get => __pbn__BrokerReferralLink ?? "";
            set => __pbn__BrokerReferralLink = value;
        }
        public bool ShouldSerializeBrokerReferralLink() => __pbn__BrokerReferralLink != null;
        public void ResetBrokerReferralLink() => __pbn__BrokerReferralLink = null;
        private string __pbn__BrokerReferralLink;

        /// <summary>
        /// Null when the sender left it out, in which case protobuf-net writes nothing for field 4.
        /// Readers must guard against null before reading any flag.
        /// </summary>
        [ProtoMember(4, Name = @"settings")]
        public ProtoSLPartnerSettings Settings { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The strings carry presence flags; Settings has none and goes to the builder as the
            // reference itself.
            builder.Property(Nickname, ShouldSerializeNickname(), nameof(Nickname))
                .Property(BrokerReferralLink, ShouldSerializeBrokerReferralLink(), nameof(BrokerReferralLink))
                .Property(Settings, nameof(Settings));
        }
    }
}
