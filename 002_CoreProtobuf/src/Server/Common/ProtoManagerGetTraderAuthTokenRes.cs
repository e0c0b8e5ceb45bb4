/*
 * Defines the response to a trader token request: a payload-type tag plus a required token string.
 * Serialization is handled by protobuf-net, the tag is exposed as a uint through IHasPayloadType,
 * and logging goes through ILoggableProtoObject.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("PayloadType:{PayloadType};Token:{Token}")]
    public class ProtoManagerGetTraderAuthTokenRes : global::ProtoBuf.IExtensible, Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_MANAGER_GET_TRADER_AUTH_TOKEN_RES)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            // Returns the stored tag, or this response's own enum value when the backing field is
            // null.
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_MANAGER_GET_TRADER_AUTH_TOKEN_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// An auto-property with no backing nullable field or ShouldSerialize method. Field 2 is
        /// governed only by IsRequired.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"token")]
        public string Token { get; set; }

        /// <summary>
        /// Token goes to SecureProperty, the same call the other token-carrying messages use, while
        /// plain fields elsewhere use Property. It is the only field logged.
        /// </summary>
        void Protobuf.Common.ILoggableProtoObject.Log(Protobuf.Common.IProtoLogBuilder builder)
        {
            builder.SecureProperty(Token, nameof(Token));
        }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
