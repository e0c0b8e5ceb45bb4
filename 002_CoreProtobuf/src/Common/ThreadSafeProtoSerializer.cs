using System;
using System.IO;
using ProtoBuf;

namespace Core.Protobuf.Common
{
    /// <summary>
    /// protobuf-net calls for code running on several threads at once (socket reader, main thread,
    /// caches). The type model builds a type's serializer on its first use; one lock keeps two
    /// threads from building at the same moment. Serialize writes the runtime type of the object,
    /// not the declared one.
    /// </summary>
    public static class ThreadSafeProtoSerializer
    {
        private static readonly object _syncObject = new object();

        public static void Serialize(Stream destination, object instance)
        {
            lock (_syncObject)
            {
                Serializer.NonGeneric.Serialize(destination, instance);
            }
        }

        public static object Deserialize(Type type, Stream source)
        {
            lock (_syncObject)
            {
                return Serializer.NonGeneric.Deserialize(type, source);
            }
        }

        public static T Deserialize<T>(Stream source)
        {
            lock (_syncObject)
            {
                return Serializer.Deserialize<T>(source);
            }
        }

        public static T Deserialize<T>(byte[] data)
        {
            using (var stream = new MemoryStream(data, false))
            {
                return Deserialize<T>(stream);
            }
        }

        public static void SerializeWithLengthPrefix<T>(Stream destination, T instance, PrefixStyle prefixStyle)
        {
            lock (_syncObject)
            {
                Serializer.SerializeWithLengthPrefix(destination, instance, prefixStyle);
            }
        }

        public static T DeserializeWithLengthPrefix<T>(Stream source, PrefixStyle prefixStyle)
        {
            lock (_syncObject)
            {
                return Serializer.DeserializeWithLengthPrefix<T>(source, prefixStyle);
            }
        }
    }
}
