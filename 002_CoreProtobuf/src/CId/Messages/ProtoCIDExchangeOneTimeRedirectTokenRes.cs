/*
 * Defines a protobuf-net response message that answers a redirect-token exchange with a single
 * required auth token. It has the presence-tracked payload type and the explicit interface members
 * common to these messages.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("AuthToken:{AuthToken};PayloadType:{PayloadType}")]
    public class ProtoCIDExchangeOneTimeRedirectTokenRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_EXCHANGE_ONE_TIME_REDIRECT_TOKEN_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // Reports the exchange-response constant whenever field 1 is absent.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_EXCHANGE_ONE_TIME_REDIRECT_TOKEN_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            // Returns true only after an explicit assignment, which decides whether field 1 is
            // written.
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// A plain auto-property with no presence tracking; its default is null until it is
        /// assigned or decoded.
        /// </summary>
        [ProtoMember(2, Name = @"authToken", IsRequired = true)]
        public string AuthToken { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The auth token goes through SecureProperty rather than Property.
            builder.SecureProperty(this.AuthToken, nameof (AuthToken));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Keeps unrecognised wire fields so that a round trip does not drop them.
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
