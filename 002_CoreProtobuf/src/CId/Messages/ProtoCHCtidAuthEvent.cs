/*
 * Event message telling a client about a sign-in made elsewhere: a required profile plus an
 * optional one-time token, signup type, client agent and in-app token. Each optional field keeps a
 * nullable backing value, so its getter returns "" or REGULAR when unset, while the
 * ShouldSerialize methods, which protobuf-net uses by name, leave unset fields off the wire.
 * DebuggerDisplay shows every field, tokens included. Log writes the fields in tag order and
 * routes both tokens through SecureProperty.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Sent when the user signed in on another client (for example the web), with a one-time token
    /// for this one.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ClientAgent:{ClientAgent};InappToken:{InappToken};OneTimeAuthToken:{OneTimeAuthToken};Profile:{Profile};SignupType:{SignupType}")]
    public class ProtoCHCtidAuthEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_CTID_AUTH_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CTID_AUTH_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Reads as "" when absent, so test ShouldSerializeOneTimeAuthToken rather than the string
        /// to learn whether a token was sent.
        /// </summary>
        [ProtoMember(2, Name = @"oneTimeAuthToken")]
        [DefaultValue("")]
        public string OneTimeAuthToken
        {
            get => __pbn__OneTimeAuthToken ?? "";
            set => __pbn__OneTimeAuthToken = value;
        }
        public bool ShouldSerializeOneTimeAuthToken() => __pbn__OneTimeAuthToken != null;
        public void ResetOneTimeAuthToken() => __pbn__OneTimeAuthToken = null;
        private string __pbn__OneTimeAuthToken;

        /// <summary>
        /// Unset reads as REGULAR, the same as an explicit REGULAR; only ShouldSerializeSignupType
        /// separates the two.
        /// </summary>
        [ProtoMember(3, Name = @"signupType")]
        [DefaultValue(ProtoCHSignupType.REGULAR)]
        public ProtoCHSignupType SignupType
        {
            get => __pbn__SignupType ?? ProtoCHSignupType.REGULAR;
            set => __pbn__SignupType = value;
        }
        public bool ShouldSerializeSignupType() => __pbn__SignupType != null;
        public void ResetSignupType() => __pbn__SignupType = null;
        private ProtoCHSignupType? __pbn__SignupType;

        [ProtoMember(4, Name = @"clientAgent")]
        [DefaultValue("")]
        public string ClientAgent
        {
            get => __pbn__ClientAgent ?? "";
            set => __pbn__ClientAgent = value;
        }
        public bool ShouldSerializeClientAgent() => __pbn__ClientAgent != null;
        public void ResetClientAgent() => __pbn__ClientAgent = null;
        private string __pbn__ClientAgent;

        /// <summary>
        /// Required nested message, always written; it is the only required field of the event.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"profile")]
        public ProtoCHCtidProfile Profile { get; set; }

        /// <summary>
        /// Second token of the event, handled like OneTimeAuthToken: an empty-string fallback,
        /// presence tracked separately, and logged through SecureProperty.
        /// </summary>
        [ProtoMember(6, Name = @"inappToken")]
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
        /// Converts the enum payload type to uint for IHasPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Passes each optional field's presence flag along with its value. Profile, being
        /// required, goes in without one, and both token strings use SecureProperty instead of
        /// Property.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.SecureProperty(OneTimeAuthToken, ShouldSerializeOneTimeAuthToken(), nameof(OneTimeAuthToken))
                .Property(SignupType, ShouldSerializeSignupType(), nameof(SignupType))
                .Property(ClientAgent, ShouldSerializeClientAgent(), nameof(ClientAgent))
                .Property(Profile, nameof(Profile))
                .SecureProperty(InappToken, ShouldSerializeInappToken(), nameof(InappToken));
        }
    }
}
