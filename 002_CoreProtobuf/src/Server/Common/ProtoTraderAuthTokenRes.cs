/*
 * Defines the trader authentication response. It carries a required time offset and time-zone
 * string, an obsolete optional environment string, and an optional Live flag. Optional fields use
 * nullable backing storage, so protobuf-net writes them only when set, and the public Log method
 * passes the same set flags to the builder.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoTraderAuthTokenRes : global::ProtoBuf.IExtensible, Protobuf.Common.IHasPayloadType, Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Null until assigned. The getter then reports this response's own tag, and field 1 is
        /// left out of the output.
        /// </summary>
        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_RES)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Required 64-bit value, always written as field 2. It is 0 if the caller never assigns
        /// it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"serverTimeOffs")]
        public long ServerTimeOffs { get; set; }

        /// <summary>
        /// Required string with no fallback. Unlike the optional strings, it reads as null rather
        /// than "" until set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"serverTimeZone")]
        public string ServerTimeZone { get; set; }

        /// <summary>
        /// Obsolete optional field 4. It reads as "" when unset, and only a non-null backing value
        /// causes it to be serialized.
        /// </summary>
        private string __pbn__Environment;
        [global::ProtoBuf.ProtoMember(4, Name = @"environment")]
        [global::System.ComponentModel.DefaultValue("")]
        [global::System.Obsolete]
        public string Environment
        {
            get => __pbn__Environment ?? "";
            set => __pbn__Environment = value;
        }
        public bool ShouldSerializeEnvironment() => __pbn__Environment != null;
        public void ResetEnvironment() => __pbn__Environment = null;

        /// <summary>
        /// Unlike the string fields, Live has no DefaultValue attribute, and its getter falls back
        /// to false. Setting Live = false explicitly makes ShouldSerializeLive true and writes
        /// field 5 as false, whereas never setting it omits field 5.
        /// </summary>
        private bool? __pbn__Live;
        [global::ProtoBuf.ProtoMember(5, Name = @"live")]
        public bool Live
        {
            get => __pbn__Live ?? false;
            set => __pbn__Live = value;
        }
        public bool ShouldSerializeLive() => __pbn__Live != null;
        public void ResetLive() => __pbn__Live = null;

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Public method, so it is callable without the interface. Live and Environment are passed
        /// with their set flags so unset values can be told apart from explicit false or "". The
        /// two required fields are passed without flags.
        /// </summary>
        public void Log(Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            protoLogger.Property(Live, ShouldSerializeLive(), nameof(Live))
                .Property(Environment, ShouldSerializeEnvironment(), nameof(Environment))
                .Property(ServerTimeOffs, nameof(ServerTimeOffs))
                .Property(ServerTimeZone, nameof(ServerTimeZone));
        }
    }
}
