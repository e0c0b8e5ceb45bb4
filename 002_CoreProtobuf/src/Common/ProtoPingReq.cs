/*
 * Defines the ping request, whose only field is the optional payload tag. An unset tag reads as
 * PingReq and is not written, so a default instance encodes to zero bytes.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Keep-alive request of a connection; it has no fields besides the type tag.
    /// </summary>
    [ProtoContract()]
    public class ProtoPingReq : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoPayloadType.PingReq)]
        public ProtoPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoPayloadType.PingReq;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Gives routing code the tag as a number even when the tag field itself was absent from
        /// the wire.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
