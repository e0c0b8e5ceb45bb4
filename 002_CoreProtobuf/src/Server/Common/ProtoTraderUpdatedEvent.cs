/*
 * Defines an event message carrying a required trader object and the payload-type tag.
 * protobuf-net serializes both fields, IHasPayloadType exposes the tag as a uint, and the public
 * Log method hands the trader to the log builder.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoTraderUpdatedEvent : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType, global::Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Stays null unless assigned. The getter then returns this event's own tag, and field 1 is
        /// not written.
        /// </summary>
        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_TRADER_UPDATED_EVENT)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_TRADER_UPDATED_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Required field 2. The property is a class type with no default, so it is null until a
        /// caller assigns a trader.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"trader")]
        public ProtoTrader Trader { get; set; }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Public rather than an explicit interface implementation, so it can be called on the
        /// class directly. It logs the Trader object as a single property.
        /// </summary>
        public void Log(Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            protoLogger.Property(Trader, nameof(Trader));
        }
    }
}
