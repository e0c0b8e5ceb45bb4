/*
 * Declares the protobuf-net contract for a logout request whose only data is a required auth token
 * next to the optional payload type. The payload type falls back to CID_USER_LOGOUT_REQ when
 * unset, and the class reports it as a uint through Common.IHasPayloadType.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay($"{nameof(AuthToken)}:{{{nameof(AuthToken)}}};{nameof(PayloadType)}:{{{nameof(PayloadType)}}}")]
    public class ProtoCIDUserLogoutReq : IExtensible, Common.ILoggableProtoObject, Common.IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_USER_LOGOUT_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => this.__pbn__PayloadType ?? ProtoCHPayloadType.CID_USER_LOGOUT_REQ;
            set => this.__pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType.HasValue;
        public void ResetPayloadType() => this.__pbn__PayloadType = new ProtoCHPayloadType?();

        /// <summary>
        /// Required and without a nullable backing field, so the token stays null until assigned
        /// and has no ShouldSerialize check.
        /// </summary>
        [ProtoMember(2, Name = "authToken", IsRequired = true)]
        public string AuthToken { get; set; }

        /// <summary>
        /// The token goes to SecureProperty rather than the plain Property overload, and it is the
        /// only field this message logs.
        /// </summary>
        void Common.ILoggableProtoObject.Log(Common.IProtoLogBuilder builder) =>
            builder.SecureProperty(AuthToken, nameof(AuthToken));

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
