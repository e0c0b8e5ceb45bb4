/*
 * Defines a protobuf-net response message that returns one required one-time token and reports the
 * matching response payload type. Only the payload type has presence tracking; the token is a
 * plain required property.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("OneTimeToken:{OneTimeToken};PayloadType:{PayloadType}")]
    public class ProtoCIDBrokerOneTimeTokenForActionRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_BROKER_ONE_TIME_TOKEN_FOR_ACTION_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // Falls back to the response constant when field 1 was never set, so a decoded message
            // without it still identifies itself.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_BROKER_ONE_TIME_TOKEN_FOR_ACTION_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"oneTimeToken", IsRequired = true)]
        public string OneTimeToken { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The token goes through SecureProperty, not the plain Property used for ordinary
            // values.
            builder.SecureProperty(this.OneTimeToken, nameof (OneTimeToken));
        }

        /// <summary>
        /// Exposes the enum as its raw numeric code, for code that dispatches through
        /// IHasPayloadType without using the enum type.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Fields this contract does not know are kept here during deserialization, so they are
            // written out again on re-serialization; the holder is created only when
            // createIfMissing is true.
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
