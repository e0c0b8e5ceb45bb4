/*
 * Declares the protobuf-net request and reply for SSO authentication. The request sends a required
 * code with optional application and device names, and the reply returns a required auth token.
 * Each payload type getter falls back to the class's own constant when the field is unset. Both
 * classes implement logging that routes the code or token through SecureProperty. Only the request
 * also reports its payload type as a uint through Common.IHasPayloadType.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay($"{nameof(AppName)}:{{{nameof(AppName)}}};{nameof(Code)}:{{{nameof(Code)}}};{nameof(DeviceName)}:{{{nameof(DeviceName)}}};{nameof(PayloadType)}:{{{nameof(PayloadType)}}}")]
    public class ProtoCIDv1SSOAuthenticateReq : IExtensible, Common.ILoggableProtoObject, Common.IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        private string __pbn__AppName;
        private string __pbn__DeviceName;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_V1_SSO_AUTHENTICATE_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => this.__pbn__PayloadType ?? ProtoCHPayloadType.CID_V1_SSO_AUTHENTICATE_REQ;
            set => this.__pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType.HasValue;
        public void ResetPayloadType() => this.__pbn__PayloadType = new ProtoCHPayloadType?();

        /// <summary>
        /// Required, so it has no nullable backing field or ShouldSerialize method and stays null
        /// until assigned.
        /// </summary>
        [ProtoMember(2, Name = "code", IsRequired = true)]
        public string Code { get; set; }

        [ProtoMember(3, Name = "appName")]
        [DefaultValue("")]
        public string AppName
        {
            // Example: with AppName never set the getter reads "" and field 3 is omitted; after
            // AppName = "" it reads the same but the field is written.
            get => this.__pbn__AppName ?? string.Empty;
            set => this.__pbn__AppName = value;
        }

        public bool ShouldSerializeAppName() => this.__pbn__AppName != null;
        public void ResetAppName() => this.__pbn__AppName = (string)null;

        [ProtoMember(4, Name = "deviceName")]
        [DefaultValue("")]
        public string DeviceName
        {
            get => this.__pbn__DeviceName ?? string.Empty;
            set => this.__pbn__DeviceName = value;
        }

        public bool ShouldSerializeDeviceName() => this.__pbn__DeviceName != null;
        public void ResetDeviceName() => this.__pbn__DeviceName = (string)null;

        void Common.ILoggableProtoObject.Log(Common.IProtoLogBuilder builder)
        {
            // The optional names pass their ShouldSerialize flags so the builder receives whether
            // each was set; Code is the one field sent to SecureProperty.
            builder
                .Property<string>(AppName, ShouldSerializeAppName(), nameof(AppName))
                .SecureProperty(Code, nameof(Code))
                .Property<string>(DeviceName, ShouldSerializeDeviceName(), nameof(DeviceName));
        }

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }

    /// <summary>
    /// This reply implements only IExtensible and ILoggableProtoObject, so code working through
    /// Common.IHasPayloadType cannot read its payload type that way; PayloadType is still available
    /// on the class itself.
    /// </summary>
    [ProtoContract]
    [DebuggerDisplay($"{nameof(AuthToken)}:{{{nameof(AuthToken)}}};{nameof(PayloadType)}:{{{nameof(PayloadType)}}}")]
    public class ProtoCIDv1SSOAuthenticateRes : IExtensible, Common.ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_V1_SSO_AUTHENTICATE_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset payload type reads as CID_V1_SSO_AUTHENTICATE_RES, and
            // ShouldSerializePayloadType stays false until it is assigned.
            get => this.__pbn__PayloadType ?? ProtoCHPayloadType.CID_V1_SSO_AUTHENTICATE_RES;
            set => this.__pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType.HasValue;
        public void ResetPayloadType() => this.__pbn__PayloadType = new ProtoCHPayloadType?();

        [ProtoMember(2, Name = "authToken", IsRequired = true)]
        public string AuthToken { get; set; }

        /// <summary>
        /// Logs nothing but the token, through SecureProperty.
        /// </summary>
        void Common.ILoggableProtoObject.Log(Common.IProtoLogBuilder builder) =>
            builder.SecureProperty(AuthToken, nameof(AuthToken));
    }
}
