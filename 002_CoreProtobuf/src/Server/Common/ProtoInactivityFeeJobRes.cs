/*
 * Defines the matching response message, which carries only a payload-type tag. An unset tag reads
 * as this response's own enum value and is left out of the serialized output.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoInactivityFeeJobRes : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Stays null until assigned. A message built and sent without touching PayloadType
        /// therefore omits field 1, yet its getter still returns the default tag.
        /// </summary>
        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_INACTIVITY_FEE_JOB_RES)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_INACTIVITY_FEE_JOB_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Gives IHasPayloadType callers the numeric tag. An unset value yields the default enum's
        /// number, not zero.
        /// </summary>
        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
