/*
 * Sign-in response carrying the required user id and auth token, an optional e-mail, nickname and
 * profile, and an optional in-app token. It also exposes its payload type, which defaults to
 * CH_AUTH_CTID_RES, and implements IProtoCHAuthCtidRes.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public class ProtoCHAuthCtidRes : IExtensible, IHasPayloadType, IProtoCHAuthCtidRes
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_AUTH_CTID_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_AUTH_CTID_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so it is written even when 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"userId")]
        public long UserId { get; set; }

        /// <summary>
        /// The token that authenticates later connections (CH_CTID_TOKEN_AUTH_REQ).
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"authToken")]
        public string AuthToken { get; set; }

        /// <summary>
        /// Plain optional strings with no presence tracking: null means not sent and is skipped on
        /// output, and no empty-string fallback applies, so readers must handle null.
        /// </summary>
        [ProtoMember(4, Name = @"email")]
        public string Email { get; set; }

        [ProtoMember(5, Name = @"nickname")]
        public string Nickname { get; set; }

        /// <summary>
        /// The full profile of the user, when the server sends it.
        /// </summary>
        [ProtoMember(6, Name = @"profile")]
        public ProtoCHCtidProfile Profile { get; set; }

        /// <summary>
        /// Unlike Email and Nickname, this optional string reads as "" when unset, while
        /// ShouldSerializeInappToken keeps absent and empty apart.
        /// </summary>
        [ProtoMember(7, Name = @"inappToken")]
        [DefaultValue("")]
        public string InappToken
        {
            get => __pbn__InappToken ?? "";
            set => __pbn__InappToken = value;
        }
        public bool ShouldSerializeInappToken() => __pbn__InappToken != null;
        public void ResetInappToken() => __pbn__InappToken = null;
        private string __pbn__InappToken;

        /// <summary>
        /// Exposes the enum payload type as a uint for IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
