/*
 * Defines the token-check response: a payload-type tag plus an optional manager object in field 2
 * that is marked obsolete. It serializes via protobuf-net, reports its tag through
 * IHasPayloadType, and logs the manager through ILoggableProtoObject.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("Manager:{Manager};PayloadType:{PayloadType}")]
    public class ProtoManagerTokenCheckRes : global::ProtoBuf.IExtensible, Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Nullable so that an unset tag can be omitted from output while the getter still returns
        /// the default response tag.
        /// </summary>
        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_MANAGER_TOKEN_CHECK_RES)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_MANAGER_TOKEN_CHECK_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Not marked IsRequired and typed as a class, so Manager can be null on a message. Readers
        /// should allow for that.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"manager")]
        [global::System.Obsolete]
        public ProtoManager Manager { get; set; }

        /// <summary>
        /// Passes the whole Manager object to Property without checking it for null first. Whatever
        /// happens in that case depends on the builder.
        /// </summary>
        void Protobuf.Common.ILoggableProtoObject.Log(Protobuf.Common.IProtoLogBuilder builder)
        {
            builder.Property(Manager, nameof(Manager));
        }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
