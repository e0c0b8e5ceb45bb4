/*
 * Defines a request message that submits a token string, required as field 2, alongside its
 * payload-type tag. It is serialized by protobuf-net, identified numerically through
 * IHasPayloadType, and logged through ILoggableProtoObject.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("PayloadType:{PayloadType};Token:{Token}")]
    public class ProtoManagerTokenCheckReq : global::ProtoBuf.IExtensible, Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// A null backing value means the tag was not assigned. The getter substitutes the
        /// request's default tag, and ShouldSerializePayloadType then returns false.
        /// </summary>
        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_MANAGER_TOKEN_CHECK_REQ)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_MANAGER_TOKEN_CHECK_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Has no default and no reset method, and it starts as null until a caller assigns it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"token")]
        public string Token { get; set; }

        /// <summary>
        /// Reachable only through the ILoggableProtoObject interface. The token is logged through
        /// SecureProperty, which is the only call made.
        /// </summary>
        void Protobuf.Common.ILoggableProtoObject.Log(Protobuf.Common.IProtoLogBuilder builder)
        {
            builder.SecureProperty(Token, nameof(Token));
        }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
