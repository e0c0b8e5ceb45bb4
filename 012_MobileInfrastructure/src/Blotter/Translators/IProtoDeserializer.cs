/*
 * Declares deserialization of a byte array into an object whose Type is chosen at run time.
 */
using System;

namespace Mobile.Infrastructure.Blotter.Translators
{
    public interface IProtoDeserializer
    {
        object Deserialize(byte[] bytes, Type targetType);
    }
}
