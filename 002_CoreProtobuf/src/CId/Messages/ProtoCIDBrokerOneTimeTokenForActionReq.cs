/*
 * Defines a protobuf-net request message carrying a required broker name and an optional in-app
 * token, tagged with its own payload type code. The payload type and the token are stored in
 * nullable backing fields, so the serializer can tell a value that was never set from one that
 * equals the default. The logging hook sends the broker name through Property and the token
 * through SecureProperty.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("BrokerName:{BrokerName};InappToken:{InappToken};PayloadType:{PayloadType}")]
    public class ProtoCIDBrokerOneTimeTokenForActionReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_BROKER_ONE_TIME_TOKEN_FOR_ACTION_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // When field 1 was absent on the wire or has been reset, the getter still reports this
            // message's own type, so readers need not check presence first.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_BROKER_ONE_TIME_TOKEN_FOR_ACTION_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            // The serializer consults this, so only an explicitly assigned payload type is
            // written, even one equal to the default.
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"brokerName", IsRequired = true)]
        public string BrokerName { get; set; }

        [ProtoMember(3, Name = @"inappToken")]
        [DefaultValue("")]
        public string InappToken
        {
            // An unset token reads as ""; only ShouldSerializeInappToken tells an unset token from
            // an explicitly empty one.
            get => __pbn__InappToken ?? "";
            set => __pbn__InappToken = value;
        }
        
        public bool ShouldSerializeInappToken()
        {
            return __pbn__InappToken != null;
        }

        public void ResetInappToken()
        {
            __pbn__InappToken = null;
        }

        private string __pbn__InappToken;

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The presence flag travels with the token so the builder can tell a missing token
            // from an empty one.
            builder.Property(this.BrokerName, nameof (BrokerName)).SecureProperty(this.InappToken, this.ShouldSerializeInappToken(), nameof (InappToken));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
