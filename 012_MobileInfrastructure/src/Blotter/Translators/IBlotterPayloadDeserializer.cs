/*
 * Declares deserialization of raw payload bytes, selected by ProtoBlotterItemType, into an untyped
 * object.
 */
using Core.Protobuf.Blotter;

namespace Mobile.Infrastructure.Blotter.Translators
{
    public interface IBlotterPayloadDeserializer
    {
        object Deserialize(byte[] protoPayload, ProtoBlotterItemType itemType);
    }
}
