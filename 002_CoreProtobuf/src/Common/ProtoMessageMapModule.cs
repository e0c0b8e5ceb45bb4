using System;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// Maps the envelope's own payload type to ProtoMessage.
    /// </summary>
    public class ProtoMessageMapModule : IProtobufTypesMapModule
    {
        public Type TryGetProtoTypeFor(uint payloadType)
        {
            return payloadType == (uint)ProtoPayloadType.ProtoMessage ? typeof(ProtoMessage) : null;
        }
    }
}
