/*
 * Defines a protobuf-net event message announcing a broker name together with a short broker
 * title, both required strings. Its payload type defaults to the event constant through a nullable
 * backing field, and both strings are logged in plain form.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("BrokerName:{BrokerName};PayloadType:{PayloadType};ShortBrokerTitle:{ShortBrokerTitle}")]
    public class ProtoCIDNewBrokerNameEvent : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_NEW_BROKER_NAME_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            // An event decoded without field 1 still identifies itself as the new-broker-name
            // event.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_NEW_BROKER_NAME_EVENT;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            // Field 1 is written only if it was assigned explicitly.
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// A plain required string with no default fallback; it stays null until assigned.
        /// </summary>
        [ProtoMember(2, Name = @"brokerName", IsRequired = true)]
        public string BrokerName { get; set; }

        /// <summary>
        /// Field 3 is independent of field 2, and it is also required.
        /// </summary>
        [ProtoMember(3, Name = @"shortBrokerTitle", IsRequired = true)]
        public string ShortBrokerTitle { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // Both values are chained through Property in field order, neither through
            // SecureProperty.
            builder.Property(this.BrokerName, nameof (BrokerName)).Property(this.ShortBrokerTitle, nameof (ShortBrokerTitle));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Unknown fields are kept here and written back out.
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
