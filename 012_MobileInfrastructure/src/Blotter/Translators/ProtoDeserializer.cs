/*
 * Deserializes a protobuf byte array into an object of the given runtime type by wrapping the
 * bytes in a MemoryStream and passing it to ThreadSafeProtoSerializer.
 */
using System;
using System.IO;
using Core.Container;
using Core.Protobuf.Common;

namespace Mobile.Infrastructure.Blotter.Translators
{
    [Export(InstanceKind.Singleton, typeof(IProtoDeserializer))]
    public class ProtoDeserializer : IProtoDeserializer
    {
        public object Deserialize(byte[] bytes, Type targetType)
        {
            var stream = new MemoryStream(bytes);
            return ThreadSafeProtoSerializer.Deserialize(targetType, stream);            
        }
    }
}
