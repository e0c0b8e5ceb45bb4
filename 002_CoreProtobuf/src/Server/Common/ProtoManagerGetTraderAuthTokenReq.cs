/*
 * Defines a request message naming a login by a required 64-bit number, plus the usual
 * payload-type tag. It serializes with protobuf-net, reports its tag through IHasPayloadType, and
 * logs through ILoggableProtoObject.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("Login:{Login};PayloadType:{PayloadType}")]
    public class ProtoManagerGetTraderAuthTokenReq : global::ProtoBuf.IExtensible, Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_MANAGER_GET_TRADER_AUTH_TOKEN_REQ)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            // Falls back to this request's own tag when nothing was assigned, so the message
            // identifies itself correctly even without a set.
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_MANAGER_GET_TRADER_AUTH_TOKEN_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Required and non-nullable, so there is no unset state. A Login of 0 is still written as
        /// field 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"login")]
        public long Login { get; set; }

        /// <summary>
        /// Only Login is logged, via the plain Property call. It needs no "was set" flag because
        /// the field is required and always present.
        /// </summary>
        void Protobuf.Common.ILoggableProtoObject.Log(Protobuf.Common.IProtoLogBuilder builder)
        {
            builder.Property(Login, nameof(Login));
        }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
