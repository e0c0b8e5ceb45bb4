/*
 * Response to an attribution request, returning the partner's nickname, the broker referral link
 * and the partner settings. The strings follow the usual presence pattern: absent reads as empty
 * and is not written. Settings is a nested ProtoSLPartnerSettings message whose absence is simply
 * null. Log records the strings with their presence flags and the nested settings as one property.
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
    /// Response to ProtoSLAttributeReq: the partner the cTID is now attributed to.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BrokerReferralLink:{BrokerReferralLink};PartnerNickname:{PartnerNickname};Settings:{Settings}")]
    public class ProtoSLAttributeRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoSocialPayloadType.PROTO_SL_ATTRIBUTE_RES)]
        public ProtoSocialPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoSocialPayloadType.PROTO_SL_ATTRIBUTE_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoSocialPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"partnerNickname")]
        [DefaultValue("")]
        public string PartnerNickname
        {
            // Absent reads as an empty string, which callers cannot tell from an explicitly empty
            // nickname without ShouldSerializePartnerNickname.
            get => __pbn__PartnerNickname ?? "";
            set => __pbn__PartnerNickname = value;
        }
        public bool ShouldSerializePartnerNickname() => __pbn__PartnerNickname != null;
        public void ResetPartnerNickname() => __pbn__PartnerNickname = null;
        private string __pbn__PartnerNickname;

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
        /// There is no backing field or ShouldSerialize method: null means absent, and protobuf-net
        /// writes field 4 only when an instance is assigned. Readers must check for null before
        /// touching its flags.
        /// </summary>
        [ProtoMember(4, Name = @"settings")]
        public ProtoSLPartnerSettings Settings { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Settings is passed without a presence flag; the builder receives the reference
            // itself, which is null when absent.
            builder.Property(PartnerNickname, ShouldSerializePartnerNickname(), nameof(PartnerNickname))
                .Property(BrokerReferralLink, ShouldSerializeBrokerReferralLink(), nameof(BrokerReferralLink))
                .Property(Settings, nameof(Settings));
        }
    }
}
