/*
 * A request message whose only field is its payload type, so it carries no parameters;
 * protobuf-net serializes it, and IHasPayloadType exposes that type as a raw uint.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCurrencyListReq : global::ProtoBuf.IExtensible, Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CURRENCY_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // Unset reads as PROTO_CURRENCY_LIST_REQ, so a fresh instance already reports its own
            // type while ShouldSerializePayloadType stays false and nothing is written for field
            // 1.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CURRENCY_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        uint Core.Protobuf.Common.IHasPayloadType.PayloadType
        {
            get
            {
                return (uint)this.PayloadType;
            }
        }
    }
}
