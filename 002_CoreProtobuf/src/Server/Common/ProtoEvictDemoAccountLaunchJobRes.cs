/*
 * Defines a response message whose only field is its payload-type tag. The tag falls back to this
 * response's own enum value when unset, and is exposed numerically through IHasPayloadType.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoEvictDemoAccountLaunchJobRes : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// A nullable backing field lets the class tell "never set" apart from "set to the
        /// default". The getter and ShouldSerializePayloadType both depend on that difference.
        /// </summary>
        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_EVICT_DEMO_ACCOUNT_LAUNCH_JOB_RES)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_EVICT_DEMO_ACCOUNT_LAUNCH_JOB_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Casts the enum to its underlying number, so code that only knows IHasPayloadType can
        /// route the message without knowing this class.
        /// </summary>
        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
