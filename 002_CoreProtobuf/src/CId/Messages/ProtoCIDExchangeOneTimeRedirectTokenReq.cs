/*
 * Defines a protobuf-net request message that submits a one-time redirect token for exchange,
 * tagged with its own payload type code. The payload type follows the same nullable-backing
 * pattern as the sibling messages, while the token is a plain required string.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("OneTimeRedirectToken:{OneTimeRedirectToken};PayloadType:{PayloadType}")]
    public class ProtoCIDExchangeOneTimeRedirectTokenReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_EXCHANGE_ONE_TIME_REDIRECT_TOKEN_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset or reset field 1 still reads as this request's type constant.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_EXCHANGE_ONE_TIME_REDIRECT_TOKEN_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            // Clearing the backing field makes ShouldSerializePayloadType return false, so field 1
            // is left out of the next write while the getter still returns the default.
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// There is no fallback here: if this is never assigned, it stays null.
        /// </summary>
        [ProtoMember(2, Name = @"oneTimeRedirectToken", IsRequired = true)]
        public string OneTimeRedirectToken { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The redirect token is logged only through SecureProperty.
            builder.SecureProperty(this.OneTimeRedirectToken, nameof (OneTimeRedirectToken));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
