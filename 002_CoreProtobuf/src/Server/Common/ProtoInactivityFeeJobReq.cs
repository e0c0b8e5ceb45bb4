/*
 * Defines a request message with no content beyond its payload-type tag. The tag is serialized by
 * protobuf-net only once it has been explicitly set, and is readable as a uint through
 * IHasPayloadType.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoInactivityFeeJobReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType
    {
        /// <summary>
        /// Holds fields that arrive with numbers this class does not declare. GetExtensionObject
        /// creates the holder lazily, and only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_INACTIVITY_FEE_JOB_REQ)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_INACTIVITY_FEE_JOB_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        /// <summary>
        /// Clearing the backing field makes the getter fall back to the default tag and stops field
        /// 1 from being written.
        /// </summary>
        public void ResetPayloadType() => __pbn__PayloadType = null;

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
