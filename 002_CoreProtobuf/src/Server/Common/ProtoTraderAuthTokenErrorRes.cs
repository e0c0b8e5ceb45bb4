/*
 * Defines an error response for trader authentication that carries a required result code and the
 * payload-type tag. Besides the protobuf-net and IHasPayloadType contracts shared by its
 * neighbours, it implements IProtoTraderAuthErrorResponse and logs its error code.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoTraderAuthTokenErrorRes : global::ProtoBuf.IExtensible, Protobuf.Common.IHasPayloadType, Protobuf.Common.ILoggableProtoObject, IProtoTraderAuthErrorResponse
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Unset means null. The getter then yields this error response's own tag, and the field is
        /// left out of the serialized output.
        /// </summary>
        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_ERROR_RES)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_ERROR_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Required, so protobuf-net writes the result code as field 2 on every serialization.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"errorCode")]
        public ProtoResultCode ErrorCode { get; set; }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// A public method rather than an explicit interface implementation, so it can be called
        /// directly on the class. It logs only ErrorCode.
        /// </summary>
        public void Log(Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            protoLogger.Property(ErrorCode, nameof(ErrorCode));
        }
    }
}
