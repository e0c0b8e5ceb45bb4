/*
 * Defines a protobuf-net request message asking for broker names for one required plant string,
 * tagged with its own payload type. Unlike the token messages, its single data field is logged in
 * plain form through Property.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("PayloadType:{PayloadType};Plant:{Plant}")]
    public class ProtoCIDGetBrokerNamesReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_BROKER_NAMES_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // A message decoded without field 1 still reports this request type.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_BROKER_NAMES_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            // Used by the serializer, so a payload type left at its default by never assigning it
            // is not written.
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Field 2 is marked required and falls back to nothing; an unassigned plant stays null.
        /// </summary>
        [ProtoMember(2, Name = @"plant", IsRequired = true)]
        public string Plant { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The plant value is logged as an ordinary property with no presence flag.
            builder.Property(this.Plant, nameof (Plant));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
